/*
 * Builds a string table of interface texts for one language and one screen from a JSON document.
 * The constructor parses the whole document and selects the object named after the language enum
 * value. It copies the three exit-dialog strings that every screen shares, then picks the child at
 * the position equal to the view enum's numeric value and hands its text to the per-view switch.
 * Every string ends up in languageDictionary under a fixed key, and callers read texts by those
 * literal keys once construction finishes. Because Dictionary.Add rejects repeats, one instance
 * covers exactly one language and one view.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using Dalnolor;

namespace Dalnolor
{
    /// <summary>
    /// Holds the text lookup tables. All filling happens in the constructor, so the dictionaries
    /// are complete as soon as it returns.
    /// </summary>
    public class Language : MonoBehaviour
    {

        /// <summary>
        /// Maps a fixed text key to its translated string, e.g. "startButton" to the label read
        /// from the JSON. Keys must be unique because Dictionary.Add throws ArgumentException on a
        /// repeat. Each view case adds a key at most once, and no case repeats the shared exit
        /// keys.
        /// </summary>
        public Dictionary<string, string> languageDictionary = new Dictionary<string, string>();
        /// <summary>
        /// Created empty by their initializers; nothing in this class adds entries to them.
        /// </summary>
        public Dictionary<string, string> selectedStairDetailsLanguageDictionary = new Dictionary<string, string>();
        public Dictionary<string, string> selectedStairAtributesLanguageDictionary = new Dictionary<string, string>();

        /// <summary>
        /// Expects stringJson to hold a top-level object keyed by language name. Its value contains
        /// the shared exit strings by name and the per-view objects by position.
        /// </summary>
        public Language(string stringJson, Enums.LanguageName languageName, 
            Enums.ViewsNames viewName)
        {
            JSONNode json = JSON.Parse(stringJson);
            // The enum member's name, not its number, selects the language block, so the JSON keys
            // must spell the member names exactly.
            string lName = languageName.ToString();

            // Shared strings are added before the view strings, and both go into the same
            // dictionary.
            LanguagePartForAllViews(json[lName]);

            // Walks the children of the language block and acts only on the one whose index equals
            // the view enum's numeric value; for example, a view value of 2 uses the third child.
            // If the block has no child at that index, no view strings are added and only the
            // three shared ones remain.
            for (int i = 0; i < json[lName].Count; i++)
            {
                if(i == (int)viewName)
                {
                    // The selected child is serialized back to JSON text and re-parsed inside
                    // CurentViewSwitch, which then works on its own parsed node.
                    CurentViewSwitch(json[lName][i].ToString(), viewName);
                }
            }
        }
        /// <summary>
        /// Reads the exit-confirmation texts from the language block itself, by key, so they are
        /// present whichever view is chosen.
        /// </summary>
        void LanguagePartForAllViews(JSONNode jSonNode)
        {
            languageDictionary.Add("exitApplicationText", (string)jSonNode["exitApplicationText"]);
            languageDictionary.Add("acceptExitApp", (string)jSonNode["acceptExitApp"]);
            languageDictionary.Add("denyExitApp", (string)jSonNode["denyExitApp"]);
        }
        /// <summary>
        /// Copies the keys one screen needs into languageDictionary, with the switch on vName
        /// deciding which keys are read. Each case reads the JSON key of the same name, except two
        /// entries in the family-models case. Enum values without a case add nothing.
        /// </summary>
        void CurentViewSwitch(string json, Enums.ViewsNames vName)
        {
            JSONNode jSON = JSON.Parse(json);

            switch (vName)
            {
                // The welcome screen also loads the titles of the other screens, so those title
                // keys exist in the table only when the welcome view is the one built.
                case Enums.ViewsNames.WelcomeView:
                    languageDictionary.Add("description", (string)jSON["description"]);
                    languageDictionary.Add("startButton", (string)jSON["startButton"]);

                    languageDictionary.Add("titleWelcomeView", (string)jSON["titleWelcomeView"]);
                    languageDictionary.Add("titleInsideOutsideView", (string)jSON["titleInsideOutsideView"]);
                    languageDictionary.Add("titleFamilyModelsView", (string)jSON["titleFamilyModelsView"]);
                    languageDictionary.Add("titleSpecificationViewExteriorStair", (string)jSON["titleSpecificationViewExteriorStair"]);
                    languageDictionary.Add("titleSpecificationView", (string)jSON["titleSpecificationView"]);
                    languageDictionary.Add("titleTopPanelStairModelsView", (string)jSON["titleTopPanelStairModelsView"]);
                    languageDictionary.Add("titlePanelStairDetailsView", (string)jSON["titlePanelStairDetailsView"]);
                    languageDictionary.Add("titlePanelPriceView", (string)jSON["titlePanelPriceView"]);
                    languageDictionary.Add("titlePanelRoomView", (string)jSON["titlePanelRoomView"]);

                    break;
                // Besides the screen texts, this case and the four after it load the same
                // warning-dialog keys: warnTitle, warnMessage, warnTextButtonNotify and the three
                // NotStairs keys. Code reading those keys therefore works across all five views.
                case Enums.ViewsNames.InsideOutsideView:
                    languageDictionary.Add( "description", (string)jSON["description"]);
                    languageDictionary.Add("inside", (string)jSON["inside"]);
                    languageDictionary.Add("outside", (string)jSON["outside"]);
                    languageDictionary.Add("nextbutton", (string)jSON["nextbutton"]);
                    languageDictionary.Add("backbutton", (string)jSON["backbutton"]);
                    languageDictionary.Add("warnTitle", (string)jSON["warnTitle"]);
                    languageDictionary.Add("warnMessage", (string)jSON["warnMessage"]);
                    languageDictionary.Add("warnTextButtonNotify", (string)jSON["warnTextButtonNotify"]);
                    languageDictionary.Add("warnTitleNotStairs", (string)jSON["warnTitleNotStairs"]);
                    languageDictionary.Add("warnMessageNotStairs", (string)jSON["warnMessageNotStairs"]);
                    languageDictionary.Add("warnButtonNotStairs", (string)jSON["warnButtonNotStairs"]);

                    break;
                // Labels and descriptions are keyed by the uppercase family names, e.g. "MODERN"
                // and "descriptionMODERN", so a caller can build the key from a family name.
                case Enums.ViewsNames.FamilyModelsView:
                    languageDictionary.Add("description", (string)jSON["description"]);
                    languageDictionary.Add("MODERN", (string)jSON["MODERN"]);
                    languageDictionary.Add("CLASSIC", (string)jSON["CLASSIC"]);
                    languageDictionary.Add("SPIRAL", (string)jSON["SPIRAL"]);
                    languageDictionary.Add("LOFTLADDERS", (string)jSON["LOFTLADDERS"]);
                    languageDictionary.Add("SPACESAVER", (string)jSON["SPACESAVER"]);
                    // The dictionary key and the JSON key differ here: "descriptionMODERN" is
                    // filled from "descriptionMODERNE", and on the next line "descriptionCLASSIC"
                    // is filled from "descriptionCLASIC". The JSON must use the right-hand
                    // spellings.
                    languageDictionary.Add("descriptionMODERN", (string)jSON["descriptionMODERNE"]);
                    languageDictionary.Add("descriptionCLASSIC", (string)jSON["descriptionCLASIC"]);
                    languageDictionary.Add("descriptionSPIRAL", (string)jSON["descriptionSPIRAL"]);
                    languageDictionary.Add("descriptionLOFTLADDERS", (string)jSON["descriptionLOFTLADDERS"]);
                    languageDictionary.Add("descriptionSPACESAVER", (string)jSON["descriptionSPACESAVER"]);
                    languageDictionary.Add("warnTitle", (string)jSON["warnTitle"]);
                    languageDictionary.Add("warnMessage", (string)jSON["warnMessage"]);
                    languageDictionary.Add("warnTextButtonNotify", (string)jSON["warnTextButtonNotify"]);
                    languageDictionary.Add("nextbutton", (string)jSON["nextbutton"]);
                    languageDictionary.Add("backbutton", (string)jSON["backbutton"]);
                    languageDictionary.Add("warnTitleNotStairs", (string)jSON["warnTitleNotStairs"]);
                    languageDictionary.Add("warnMessageNotStairs", (string)jSON["warnMessageNotStairs"]);
                    languageDictionary.Add("warnButtonNotStairs", (string)jSON["warnButtonNotStairs"]);
                    break;
                // Exterior stairs read a single stair length and a single cavity length, while the
                // specification case below also adds left and right variants.
                case Enums.ViewsNames.SpecificationsExteriorStairs:    
                    languageDictionary.Add("description", (string)jSON["description"]);
                    languageDictionary.Add("nextbutton", (string)jSON["nextbutton"]);
                    languageDictionary.Add("backbutton", (string)jSON["backbutton"]);
                    // Keys are taken literally, including spellings such as "lenght" and
                    // "heigthFloorFloor", so lookups must match them character for character.
                    languageDictionary.Add("lenght", (string)jSON["lenght"]);
                    languageDictionary.Add("heigthFloorFloor", (string)jSON["heigthFloorFloor"]);
                    languageDictionary.Add("heigthFloorCeiling", (string)jSON["heigthFloorCeiling"]);
                    languageDictionary.Add("width", (string)jSON["width"]);
                    languageDictionary.Add("lenghtCavity", (string)jSON["lenghtCavity"]);
                    languageDictionary.Add("widthCavity", (string)jSON["widthCavity"]);

                    languageDictionary.Add("warnTitle", (string)jSON["warnTitle"]);
                    languageDictionary.Add("warnMessage", (string)jSON["warnMessage"]);
                    languageDictionary.Add("warnMessageEnterSpecifications", (string)jSON["warnMessageEnterSpecifications"]);
                    languageDictionary.Add("warnMessageNumber", (string)jSON["warnMessageNumber"]);
                    languageDictionary.Add("warnTextButtonNotify", (string)jSON["warnTextButtonNotify"]);
                    languageDictionary.Add("warnTitleNotStairs", (string)jSON["warnTitleNotStairs"]);
                    languageDictionary.Add("warnMessageNotStairs", (string)jSON["warnMessageNotStairs"]);
                    languageDictionary.Add("warnButtonNotStairs", (string)jSON["warnButtonNotStairs"]);

                    languageDictionary.Add("instructionTitle", (string)jSON["instructionTitle"]);
                    languageDictionary.Add("instructionDescriptions", (string)jSON["instructionDescriptions"]);
                    languageDictionary.Add("infoButton", (string)jSON["infoButton"]);

                    break;
                // Reads everything the exterior case reads, plus left and right lengths for both
                // the stair and the cavity and the railing choice texts.
                case Enums.ViewsNames.SpecificationView:
                    languageDictionary.Add("description", (string)jSON["description"]);
                    languageDictionary.Add("lenght", (string)jSON["lenght"]);
                    languageDictionary.Add("lenghtLeft", (string)jSON["lenghtLeft"]);
                    languageDictionary.Add("lenghtRight", (string)jSON["lenghtRight"]);
                    languageDictionary.Add("heigthFloorFloor", (string)jSON["heigthFloorFloor"]);
                    languageDictionary.Add("heigthFloorCeiling", (string)jSON["heigthFloorCeiling"]);
                    languageDictionary.Add("width", (string)jSON["width"]);
                    languageDictionary.Add("lenghtCavity", (string)jSON["lenghtCavity"]);
                    languageDictionary.Add("lenghtLeftCavity", (string)jSON["lenghtLeftCavity"]);
                    languageDictionary.Add("lenghtRightCavity", (string)jSON["lenghtRightCavity"]);
                    languageDictionary.Add("widthCavity", (string)jSON["widthCavity"]);

                    languageDictionary.Add("warnTitle", (string)jSON["warnTitle"]);
                    languageDictionary.Add("warnMessage", (string)jSON["warnMessage"]);
                    languageDictionary.Add("warnMessageEnterSpecifications", (string)jSON["warnMessageEnterSpecifications"]);
                    languageDictionary.Add("warnMessageNumber", (string)jSON["warnMessageNumber"]);
                    languageDictionary.Add("warnTextButtonNotify", (string)jSON["warnTextButtonNotify"]);
                    languageDictionary.Add("nextbutton", (string)jSON["nextbutton"]);
                    languageDictionary.Add("backbutton", (string)jSON["backbutton"]);
                    languageDictionary.Add("warnTitleNotStairs", (string)jSON["warnTitleNotStairs"]);
                    languageDictionary.Add("warnMessageNotStairs", (string)jSON["warnMessageNotStairs"]);
                    languageDictionary.Add("warnButtonNotStairs", (string)jSON["warnButtonNotStairs"]);

                    languageDictionary.Add("instructionTitle", (string)jSON["instructionTitle"]);
                    languageDictionary.Add("instructionDescriptions", (string)jSON["instructionDescriptions"]);
                    languageDictionary.Add("infoButton", (string)jSON["infoButton"]);
                    languageDictionary.Add("railingDescription", (string)jSON["railingDescription"]);
                    languageDictionary.Add("withRailing", (string)jSON["withRailing"]);
                    languageDictionary.Add("withoutRailing", (string)jSON["withoutRailing"]);
                    break;
                // Reads only the description, the navigation buttons and the shared warning-dialog
                // keys.
                case Enums.ViewsNames.StairsModelView:
                    languageDictionary.Add("description", (string)jSON["description"]);
                    languageDictionary.Add("warnTitle", (string)jSON["warnTitle"]);
                    languageDictionary.Add("warnMessage", (string)jSON["warnMessage"]);
                    languageDictionary.Add("warnTextButtonNotify", (string)jSON["warnTextButtonNotify"]);
                    languageDictionary.Add("nextbutton", (string)jSON["nextbutton"]);
                    languageDictionary.Add("backbutton", (string)jSON["backbutton"]);
                    languageDictionary.Add("warnTitleNotStairs", (string)jSON["warnTitleNotStairs"]);
                    languageDictionary.Add("warnMessageNotStairs", (string)jSON["warnMessageNotStairs"]);
                    languageDictionary.Add("warnButtonNotStairs", (string)jSON["warnButtonNotStairs"]);
                    break;
                // This view has no generic warning keys; it loads its own screenshot dialog texts
                // instead.
                case Enums.ViewsNames.StairsDetailsView:
                    languageDictionary.Add("description", (string)jSON["description"]);
                    languageDictionary.Add("info", (string)jSON["info"]);
                    languageDictionary.Add("edit", (string)jSON["edit"]);
                    languageDictionary.Add("titleinfo", (string)jSON["titleinfo"]);
                    languageDictionary.Add("descriptioninfo", (string)jSON["descriptioninfo"]);
                    languageDictionary.Add("materialTitle", (string)jSON["materialTitle"]);
                    languageDictionary.Add("stepsTitle", (string)jSON["stepsTitle"]);
                    languageDictionary.Add("railingTitle", (string)jSON["railingTitle"]);
                    languageDictionary.Add("ledTitle", (string)jSON["ledTitle"]);
                    languageDictionary.Add("none", (string)jSON["none"]);
                    languageDictionary.Add("popup", (string)jSON["popup"]);
                    languageDictionary.Add("nextbutton", (string)jSON["nextbutton"]);
                    languageDictionary.Add("backbutton", (string)jSON["backbutton"]);
                    languageDictionary.Add("warnTitleScreenShot", (string)jSON["warnTitleScreenShot"]);
                    languageDictionary.Add("warnMessageTextScreenShot", (string)jSON["warnMessageTextScreenShot"]);
                    languageDictionary.Add("warnButtonTextCloseScreenShot", (string)jSON["warnButtonTextCloseScreenShot"]);
                    languageDictionary.Add("warnButtonTextOpenScreenShot", (string)jSON["warnButtonTextOpenScreenShot"]);
                    break;
                // Loads table headings and actions for the price list, plus the texts of a
                // no-internet dialog.
                case Enums.ViewsNames.PriceView:
                    languageDictionary.Add("description", (string)jSON["description"]);
                    languageDictionary.Add("codeArt", (string)jSON["codeArt"]);
                    languageDictionary.Add("descriptionTable", (string)jSON["descriptionTable"]);
                    languageDictionary.Add("codeEAN", (string)jSON["codeEAN"]);
                    languageDictionary.Add("priceWithTVA", (string)jSON["priceWithTVA"]);
                    languageDictionary.Add("quantity", (string)jSON["quantity"]);
                    languageDictionary.Add("bluePrint", (string)jSON["bluePrint"]);
                    languageDictionary.Add("searchStore", (string)jSON["searchStore"]);
                    languageDictionary.Add("download", (string)jSON["download"]);
                    languageDictionary.Add("nextbutton", (string)jSON["nextbutton"]);
                    languageDictionary.Add("backbutton", (string)jSON["backbutton"]);
                    languageDictionary.Add("warnTitleTitleNoInternet", (string)jSON["warnTitleTitleNoInternet"]);
                    languageDictionary.Add("warnMessageTextNoInternet", (string)jSON["warnMessageTextNoInternet"]);
                    languageDictionary.Add("warnButtonTextNoInternet", (string)jSON["warnButtonTextNoInternet"]);

                    break;
                // Views not listed keep only the three shared exit strings.
                default:
                    break;
            }
        }
    }
}
