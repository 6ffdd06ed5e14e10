// Stand-in for the vendor's servers (quote PDF, image upload, location), for running the configurator on this machine.
// Listens where --urls says (default http://127.0.0.1:5080) and keeps its files in $STAIRS_SERVER_STORE, else ./store.
//   GET  /json                                  the caller's country, from its address (small table below)
//   POST /apipdf/public/generate-pdf            form "data" (the filled PdfJSON<LANG> template) + file "screenShotField"
//                                               -> writes a PDF, answers its path relative to the host
//   GET  /apipdf/public/pdf/{name}              that PDF
//   POST /apipdf/resources/assets/images        form "frameCount" + file "fileUpload" -> answers the image's absolute address
//   GET  /apipdf/resources/assets/images/{name} that image
using System.Net;
using System.Text.Json;
using iTextSharp.text;
using iTextSharp.text.pdf;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
if (string.IsNullOrEmpty(builder.Configuration["urls"]))
{
    builder.WebHost.UseUrls("http://127.0.0.1:5080");
}
var app = builder.Build();

string store = Environment.GetEnvironmentVariable("STAIRS_SERVER_STORE");
if (string.IsNullOrEmpty(store))
{
    store = Path.Combine(Directory.GetCurrentDirectory(), "store");
}
string pdfDir = Path.Combine(store, "pdf");
string imageDir = Path.Combine(store, "images");
Directory.CreateDirectory(pdfDir);
Directory.CreateDirectory(imageDir);

// Address ranges and the country each answers (documentation ranges stand for foreign callers).
var countries = new (IPNetwork Network, string Code)[]
{
    (IPNetwork.Parse("127.0.0.0/8"), "FR"),
    (IPNetwork.Parse("::1/128"), "FR"),
    (IPNetwork.Parse("192.0.2.0/24"), "RO"),
    (IPNetwork.Parse("198.51.100.0/24"), "NL"),
    (IPNetwork.Parse("203.0.113.0/24"), "DE"),
};

app.MapGet("/json", (HttpContext context) =>
{
    IPAddress address = context.Connection.RemoteIpAddress ?? IPAddress.None;
    if (address.IsIPv4MappedToIPv6)
    {
        address = address.MapToIPv4();
    }
    string code = countries.FirstOrDefault(c => c.Network.Contains(address)).Code;
    return code == null
        ? Results.Json(new { status = "fail", query = address.ToString() })
        : Results.Json(new { status = "success", countryCode = code, query = address.ToString() });
});

app.MapPost("/apipdf/public/generate-pdf", async (HttpRequest request) =>
{
    if (!request.HasFormContentType)
    {
        return Results.BadRequest("expected a form");
    }
    IFormCollection form = await request.ReadFormAsync();
    string data = form["data"];
    if (string.IsNullOrEmpty(data))
    {
        return Results.BadRequest("missing field data");
    }
    JsonDocument json;
    try
    {
        json = JsonDocument.Parse(data);
    }
    catch (JsonException)
    {
        return Results.BadRequest("field data is not JSON");
    }
    byte[] picture = null;
    IFormFile file = form.Files["screenShotField"];
    if (file != null)
    {
        using var memory = new MemoryStream();
        await file.CopyToAsync(memory);
        picture = memory.ToArray();
    }
    using (json)
    {
        string name = NewFileName(pdfDir, "quote", ".pdf");
        WriteQuote(json.RootElement, picture, Path.Combine(pdfDir, name));
        return Results.Text("apipdf/public/pdf/" + name);
    }
});

app.MapGet("/apipdf/public/pdf/{name}", (string name) => Serve(pdfDir, name, "application/pdf"));

app.MapPost("/apipdf/resources/assets/images", async (HttpRequest request) =>
{
    IFormFile file = request.HasFormContentType ? (await request.ReadFormAsync()).Files["fileUpload"] : null;
    if (file == null)
    {
        return Results.BadRequest("missing file fileUpload");
    }
    string name = NewFileName(imageDir, "shot", ".png");
    using (var stream = new FileStream(Path.Combine(imageDir, name), FileMode.CreateNew))
    {
        await file.CopyToAsync(stream);
    }
    return Results.Text($"{request.Scheme}://{request.Host}/apipdf/resources/assets/images/{name}");
});

app.MapGet("/apipdf/resources/assets/images/{name}", (string name) => Serve(imageDir, name, "image/png"));

app.Lifetime.ApplicationStarted.Register(() => Console.WriteLine("Listening on " + string.Join(" ", app.Urls)));
app.Run();

// A name not yet used in the folder: <prefix>-<UTC time>-<n><extension>.
static string NewFileName(string folder, string prefix, string extension)
{
    string stamp = DateTime.UtcNow.ToString("yyyyMMddHHmmssfff");
    for (int n = 1; ; n++)
    {
        string name = $"{prefix}-{stamp}-{n}{extension}";
        if (!File.Exists(Path.Combine(folder, name)))
        {
            return name;
        }
    }
}

// A stored file by its bare name; 404 for anything else.
static IResult Serve(string folder, string name, string contentType)
{
    string path = Path.Combine(folder, name);
    if (name != Path.GetFileName(name) || name.StartsWith('.') || !File.Exists(path))
    {
        return Results.NotFound();
    }
    return Results.File(path, contentType);
}

// The quote: head texts, the parts table, the total and note, the attributes, then the picture.
static void WriteQuote(JsonElement root, byte[] picture, string path)
{
    JsonElement head = Member(root, "headText");
    JsonElement stair = Member(root, "stair");
    JsonElement attributes = Member(root, "stairAtributes");
    var titleFont = new Font(Font.HELVETICA, 14, Font.BOLD);
    var boldFont = new Font(Font.HELVETICA, 10, Font.BOLD);
    var normalFont = new Font(Font.HELVETICA, 10, Font.NORMAL);
    var smallFont = new Font(Font.HELVETICA, 7, Font.NORMAL);

    using var output = new FileStream(path, FileMode.CreateNew);
    var document = new Document(PageSize.A4, 36, 36, 36, 36);
    PdfWriter.GetInstance(document, output);
    document.Open();

    document.Add(new Paragraph(Text(head, "stairName"), titleFont) { SpacingAfter = 12 });

    var table = new PdfPTable(new float[] { 180f, 400f, 275f, 150f, 200f }) { WidthPercentage = 100 };
    foreach (string key in new[] { "codeArtText", "descriptionText", "eanCodeText", "textQuantity", "textPrice" })
    {
        table.AddCell(new Phrase(Text(head, key), boldFont));
    }
    if (stair.ValueKind == JsonValueKind.Object)
    {
        foreach (JsonProperty row in stair.EnumerateObject())
        {
            string[] cells = new[] { "code", "description", "ean", "quantity", "price" }.Select(k => Text(row.Value, k)).ToArray();
            if (cells.Any(c => c.Length > 0))
            {
                foreach (string cell in cells)
                {
                    table.AddCell(new Phrase(cell, normalFont));
                }
            }
        }
    }
    document.Add(table);
    document.Add(new Paragraph(Text(head, "totalPriceText"), boldFont) { Alignment = Element.ALIGN_RIGHT, SpacingBefore = 4 });
    document.Add(new Paragraph(Text(head, "footerText"), smallFont) { SpacingBefore = 8, SpacingAfter = 12 });

    document.Add(new Paragraph(Text(attributes, "sectionTitle"), boldFont) { SpacingAfter = 4 });
    if (attributes.ValueKind == JsonValueKind.Object)
    {
        foreach (JsonProperty attribute in attributes.EnumerateObject())
        {
            string value = Text(attributes, attribute.Name);
            // Attributes the stair lacks come as empty strings: no line for them, as in the app's own PDF.
            if (attribute.Name != "sectionTitle" && value.Length > 0)
            {
                document.Add(new Paragraph(attribute.Name + ": " + value, normalFont));
            }
        }
    }

    if (picture != null && picture.Length > 0)
    {
        try
        {
            Image image = Image.GetInstance(picture);
            image.ScaleToFit(300f, 300f);
            image.SpacingBefore = 12;
            document.Add(image);
        }
        catch (Exception)
        {
            // A picture iTextSharp can't read is left out.
        }
    }
    document.Close();
}

static JsonElement Member(JsonElement element, string name) =>
    element.ValueKind == JsonValueKind.Object && element.TryGetProperty(name, out JsonElement value) ? value : default;

// A member's text: strings as they are, numbers and booleans as written, anything else empty.
static string Text(JsonElement element, string name)
{
    JsonElement value = Member(element, name);
    return value.ValueKind switch
    {
        JsonValueKind.String => value.GetString(),
        JsonValueKind.Number or JsonValueKind.True or JsonValueKind.False => value.GetRawText(),
        _ => string.Empty,
    };
}
