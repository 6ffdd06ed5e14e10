/*
 * Holds the dimension limits used to validate a user's stair and ceiling-opening measurements,
 * parsed from JSON with SimpleJSON. Parametres is the entry point: it splits one JSON object into
 * width values, a length block and a ceiling-opening block. The length block is either a
 * height-to-length table or separate left and right length lists with a floor-to-ceiling range.
 * CeilingOpening parses its block the same way, choosing between one cavity length or left and
 * right cavity lengths. WidthCavity and LengthCavity reduce their arrays to a minimum and maximum,
 * and the validation methods compare a user value against such limits.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SimpleJSON;

namespace Dalnolor {
    public class Parametres : MonoBehaviour
    {

        Width width;
        LengthLeftRight lengthLeft;
        LengthLeftRight lengthRight;
        HeightAndLenght heightAndLenght;
        HeigthFloorCeiling heightFloorCeiling;
        CeilingOpening ceilingOpening;

        /// <summary>
        /// True only when the JSON constructor found a width block; otherwise width is null (JSON
        /// constructor) or an empty list (default constructor).
        /// </summary>
        private bool isWidth;
        private bool isLengthLeftAndRight;

        /// <summary>
        /// Builds empty limits: a width with no values, a height-length holder whose dictionary is
        /// null, and a ceiling opening whose cavities hold two zeros with min and max of 0. The
        /// left and right lengths and the floor-to-ceiling range stay null, and
        /// isLengthLeftAndRight keeps its default false.
        /// </summary>
        public Parametres()
        {
            width = new Width();
            heightAndLenght = new HeightAndLenght();
            ceilingOpening = new CeilingOpening();

            isWidth = false;
        }

        public Parametres(string stringJson)
        {
            JSONNode jSON = JSON.Parse(stringJson);

            // Presence is tested on the serialized text of the node. Only an empty serialization
            // counts as missing, and in that case width stays null.
            if (string.IsNullOrEmpty(jSON["width"].ToString())){

                isWidth = false;
            }
            else{
                width = new Width(jSON["width"].ToString());
                isWidth = true;
            }
            // Single-length mode is chosen only when lengthLeft, lengthRight and
            // heightFloorCeiling are all empty; any one of them present switches to left/right
            // mode. The members of the unused mode stay null, so callers check
            // IsLengthLeftAndRight before reading Height or the left/right properties.
            if(string.IsNullOrEmpty(jSON["lengthLeft"].ToString()) &&
                            string.IsNullOrEmpty(jSON["lengthRight"].ToString()) &&
                            string.IsNullOrEmpty(jSON["heightFloorCeiling"].ToString()))
            {
                // The height and length arrays are paired by index into a height-to-length table.
                heightAndLenght = new HeightAndLenght(jSON["height"].ToString(), jSON["length"].ToString());
                isLengthLeftAndRight = false;
            }
            else
            {
                lengthLeft = new LengthLeftRight(jSON["lengthLeft"].ToString());
                lengthRight = new LengthLeftRight(jSON["lengthRight"].ToString());
                heightFloorCeiling = new HeigthFloorCeiling(jSON["heightFloorCeiling"].ToString());
                isLengthLeftAndRight = true;
            }
            
            // The ceiling opening is parsed in both modes.
            ceilingOpening = new CeilingOpening(jSON["ceilingOpening"].ToString());
           
        }

        public Width Width
        {
            get { return width; }
        }
        public LengthLeftRight LengthLeft
        {
            get { return lengthLeft; }
        }
        public LengthLeftRight LengthRight
        {
            get { return lengthRight; }
        }
        public HeightAndLenght Height
        {
            get { return heightAndLenght; }
        }
        public HeigthFloorCeiling HeightFloorCeiling
        {
            get { return heightFloorCeiling; }
        }
        public CeilingOpening CeilingOpening
        {
            get { return ceilingOpening; }
        }

        public bool IsWidth
        {
            get { return isWidth; }
        }
        public bool IsLengthLeftAndRight
        {
            get { return isLengthLeftAndRight; }
        }
    }

    public class CeilingOpening : MonoBehaviour
    {

        WidthCavity width;

        LengthCavity lenght;
        LengthCavity lenghtLeft;
        LengthCavity lengthRight;

        bool isLenghtLeftAndRight;

        public CeilingOpening()
        {
            width = new WidthCavity();

            lenght = new LengthCavity();
            lenghtLeft = new LengthCavity();
            lengthRight = new LengthCavity();
        }

        /// <summary>
        /// The cavity width is always parsed. The length uses single lenghtCavity unless
        /// lenghtLeftCavity or lenghtRightCavity has text. In that case both sides are parsed and
        /// the single length stays null.
        /// </summary>
        public CeilingOpening(string stringJson)
        {
            JSONNode jSON = JSON.Parse(stringJson);

            width = new WidthCavity(jSON["widthCavity"].ToString());


            if (string.IsNullOrEmpty(jSON["lenghtLeftCavity"].ToString()) && 
                string.IsNullOrEmpty(jSON["lenghtRightCavity"].ToString()))
            {
                lenght = new LengthCavity(jSON["lenghtCavity"].ToString());
                isLenghtLeftAndRight = false;
            }
            else
            {
                lenghtLeft = new LengthCavity(jSON["lenghtLeftCavity"].ToString());
                lengthRight = new LengthCavity(jSON["lenghtRightCavity"].ToString());
                isLenghtLeftAndRight = true;
            }
            
        }

        public WidthCavity Width
        {
            get { return width; }
        }
        public LengthCavity Lenght
        {
            get { return lenght; }
        }
        public LengthCavity LenghtLeft
        {
            get { return lenghtLeft; }
        }
        public LengthCavity LengthRight
        {
            get { return lengthRight; }
        }

        /// <summary>
        /// Inclusive range check against the single cavity length: with values [80, 120], an input
        /// of 120 passes and 121 fails. It needs single-length mode, because in left/right mode the
        /// JSON constructor leaves lenght null and this call throws NullReferenceException.
        /// </summary>
        public bool IsCeilingOpeningLengthCorrect(double userInputLength)
        {
            bool result = lenght.MinValue <= userInputLength && userInputLength <= lenght.MaxValue;
            // Writes min, input, max and the result to the Unity console on every call.
            Debug.Log(lenght.MinValue + " "+ userInputLength + " " + lenght.MaxValue + " " + result);
            return result;
        }

        /// <summary>
        /// Same inclusive check for the left side. It needs left/right mode, since otherwise
        /// lenghtLeft is null after JSON parsing.
        /// </summary>
        public bool IsCeilingOpeningLengthLeftSideCorrect(double userInputLengthLeft)
        {

            return lenghtLeft.MinValue <= userInputLengthLeft && userInputLengthLeft <= lenghtLeft.MaxValue;
        }

        public bool IsCeilingOpeningLengthRightSideCorrect(double userInputLengthRight)
        {

            return lengthRight.MinValue <= userInputLengthRight && userInputLengthRight <= lengthRight.MaxValue;
        }



        public bool IsCeilingOpeningWidthCorrect(double userInputWidth)
        {
            bool result = width.MinValue <= userInputWidth && userInputWidth <= width.MaxValue;
            Debug.Log(width.MinValue + " " + userInputWidth + " " + width.MaxValue + " " + result);

            return result;
        }


        /// <summary>
        /// Exterior stairs check only the lower bound: with values [60, 90], an input of 150 passes
        /// while 50 fails.
        /// </summary>
        public bool IsCeilingOpeningWidthCorrectForExteriorStairs(double userInputWidth)
        {
            return width.MinValue <= userInputWidth;
        }
    }

    /// <summary>
    /// Keeps the width values in JSON array order.
    /// </summary>
    public class Width
    {

        private List<double> widthListValues;

        public Width()
        {
            widthListValues = new List<double>();
        }

        public Width(string stringJson) : this()
        {

            JSONNode jSON = JSON.Parse(stringJson);

            // The loop is skipped when the node serializes to empty, which leaves the list empty.
            if (!string.IsNullOrEmpty(jSON.ToString()))
            {

                for (int i = 0; i < jSON.Count; i++)
                {
                    widthListValues.Add(jSON[i].AsDouble);
                }
            }
        }
        public List<double> WidthListValues
        {
            get { return widthListValues; }
        }
    }
    /// <summary>
    /// Parses one side's lengths the same way Width parses widths.
    /// </summary>
    public class LengthLeftRight
    {
        private List<double> lengthTopListValues;


        public LengthLeftRight()
        {

            lengthTopListValues = new List<double>();
        }

        public LengthLeftRight(string stringJson) : this()
        {

            JSONNode jSON = JSON.Parse(stringJson);

            if (!string.IsNullOrEmpty(jSON.ToString()))
            {

                for (int i = 0; i < jSON.Count; i++)
                {
                    lengthTopListValues.Add(jSON[i].AsDouble);
                }
            }
        }
        public List<double> LengthTopListValues
        {
            get { return lengthTopListValues; }
        }

        /// <summary>
        /// Accepts anything from the smallest to the largest listed value, inclusive; for example,
        /// [300, 200, 250] accepts 200 through 300. LINQ Min and Max throw
        /// InvalidOperationException on an empty list, so at least one value must have been parsed.
        /// </summary>
        public bool IsLengthCorrect(double userInputLength)
        {

            return lengthTopListValues.Min() <= userInputLength && userInputLength <= lengthTopListValues.Max();
        }

    }
    public class WidthCavity
    {
        double[] values;
        double min;
        double max;

        /// <summary>
        /// Holds two zeros, and min and max stay 0, so any range check accepts only 0.
        /// </summary>
        public WidthCavity()
        {
            values = new double[2];

        }
        /// <summary>
        /// The array needs at least one entry, because SetMaximum starts from values[0] and a
        /// zero-length array throws IndexOutOfRangeException there.
        /// </summary>
        public WidthCavity(string stringJson)
        {
            JSONNode jSON = JSON.Parse(stringJson);

            values = new double[jSON.Count];
            for (int i = 0; i < jSON.Count; i++)
            {
                values[i] = jSON[i].AsDouble;
            }

            SetMaximum();
            SetMinimum();
        }
        public double[] Values
        {
            get { return values; }
        }
        public double MinValue
        {
            get { return min; }
        }
        public double MaxValue
        {
            get { return max; }
        }

        /// <summary>
        /// Linear scan seeded with the first value: [60, 90, 75] gives 90. A null array leaves max
        /// unchanged.
        /// </summary>
        void SetMaximum()
        {
            if (values == null)
            {
                return;
            }

            double max = values[0];
            for (int i = 0; i < values.Length; i++)
            {

                if (values[i] > max)
                {
                    max = values[i];

                }
            }
            this.max = max;
        }

        /// <summary>
        /// Same scan looking for the smallest value: [60, 90, 75] gives 60.
        /// </summary>
        void SetMinimum()
        {
            if (values == null)
            {
                return;
            }
            double min = values[0];
            for (int i = 0; i < values.Length; i++)
            {

                if (values[i] < min)
                {
                    min = values[i];

                }
            }
            this.min = min;
        }
    }

    public class LengthCavity
    {


        double[] values;
        double min;
        double max;

        public LengthCavity()
        {

            values = new double[2];
        }
        /// <summary>
        /// When the node serializes to empty, values stays null and min and max stay 0, so range
        /// checks accept only 0.
        /// </summary>
        public LengthCavity(string stringJson)
        {
            JSONNode jSON = JSON.Parse(stringJson);
            if (!string.IsNullOrEmpty(jSON.ToString()))
            {
                values = new double[jSON.Count];
                values = new double[jSON.Count];
                for (int i = 0; i < jSON.Count; i++)
                {
                    values[i] = jSON[i].AsDouble;
                }

                SetMinimum();
                SetMaximum();
            }
            else
            {
                Debug.Log("lengtCavity is null ");
            }
        }

        public double[] Values
        {
            get { return values; }
        }
        public double MinValue
        {
            get { return min; }
        }
        public double MaxValue
        {
            get { return max; }
        }

        void SetMaximum()
        {
            if (values == null)
            {
                return;
            }

            double max = values[0];
            for (int i = 0; i < values.Length; i++)
            {

                if (values[i] > max)
                {
                    max = values[i];

                }
            }
            this.max = max;
        }

        void SetMinimum()
        {
            if (values == null)
            {
                return;
            }
            double min = values[0];
            for (int i = 0; i < values.Length; i++)
            {

                if (values[i] < min)
                {
                    min = values[i];

                }
            }
            this.min = min;
        }
    }


    /// <summary>
    /// min and max start at 2, and the JSON constructor overwrites them with the "min" and "max"
    /// fields.
    /// </summary>
    public class HeigthFloorFloor : MonoBehaviour
    {
        private double min;
        private double max;

        public HeigthFloorFloor()
        {
            this.min = 2;
            this.max = 2;
        }
        public HeigthFloorFloor(string stringJson) : this()
        {
            JSONNode jSON = JSON.Parse(stringJson);
            this.min = jSON["min"].AsDouble;
            this.max = jSON["max"].AsDouble;
        }
        public double Min
        {
            get { return min; }
        }
        public double Max
        {
            get { return max; }
        }
        
    }
    public class HeigthFloorCeiling : MonoBehaviour
    {
        private double min;
        private double max;

        public HeigthFloorCeiling()
        {
            this.min = 2;
            this.max = 2;
        }
        public HeigthFloorCeiling(string stringJson) : this()
        {
            JSONNode jSON = JSON.Parse(stringJson);
            this.min = jSON["min"].AsDouble;
            this.max = jSON["max"].AsDouble;
        }
        public double Min
        {
            get { return min; }
        }
        public double Max
        {
            get { return max; }
        }
        /// <summary>
        /// Inclusive check: with min 250 and max 300, both 250 and 300 pass.
        /// </summary>
        public bool IsHeightCorrect(double userInputHeight)
        {

            return min <= userInputHeight && userInputHeight <= max;
        }
    
        /// <summary>
        /// Returns the same value as Max.
        /// </summary>
        public double GetMaxHeightU()
        {
            return max;
        }
    }
    public class HeightAndLenght : MonoBehaviour
    {
        /// <summary>
        /// Maps each allowed height to its length value; it is null when no heights text was given.
        /// </summary>
        public Dictionary<double, double> heightAndLenghtDictionary;

        public HeightAndLenght()
        {
            this.heightAndLenghtDictionary = null;
        }
        /// <summary>
        /// Both strings are parsed before the empty check on the heights text, and an empty heights
        /// string leaves the dictionary null.
        /// </summary>
        public HeightAndLenght(string stringJsonH, string stringJsonL) : this()
        {

            JSONNode heightsJson = JSON.Parse(stringJsonH);
            JSONNode lengthsJson = JSON.Parse(stringJsonL);

            if (string.IsNullOrEmpty(stringJsonH))
            {
                this.heightAndLenghtDictionary = null;
                return;
            }

            this.heightAndLenghtDictionary
                           = new Dictionary<double, double>();

            for (int i = 0; i < heightsJson.Count; i++)
            {
                // Blank height entries are skipped but still use up their index, so lengths stay
                // paired by position: heights [250, 280] with lengths [300, 340] give {250: 300,
                // 280: 340}.
                if (!string.IsNullOrEmpty((string)heightsJson[i]))
                {
                    // A repeated height ends parsing at once: heights [250, 250, 280] keep only
                    // 250, and 280 is never added.
                    if (heightAndLenghtDictionary.ContainsKey(heightsJson[i].AsDouble))
                    {
                        return;
                    }

                    // When there is no lengths text, every height maps to 0.
                    if (string.IsNullOrEmpty(stringJsonL))
                    {
                        heightAndLenghtDictionary.Add(heightsJson[i].AsDouble, 0);
                    }
                    else
                    {
                        heightAndLenghtDictionary.Add(heightsJson[i].AsDouble, lengthsJson[i].AsDouble);
                    }
                }
            }
        }   
    }
}
