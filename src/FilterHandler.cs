using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SimpleJSON;

namespace Dalnolor
{
    /// <summary>
    /// Holds the stair catalogue loaded from Resources, the stairs of the current family that fit
    /// the measures the user typed, and the stair the user has chosen. Each filter replaces
    /// filteredStairs at once, so the callers read the result right after the call.
    /// </summary>
    public class FilterHandler : MonoBehaviour
    {
        private static FilterHandler filterHandler;

        /// <summary>
        /// Set in Awake, before the catalogue is parsed, because every part of a stair looks its
        /// article up in searchStoreDict through this instance.
        /// </summary>
        public static FilterHandler Instance
        {
            get
            {
                if (filterHandler == null)
                {
                    filterHandler = FindObjectOfType<FilterHandler>();
                }
                return filterHandler;
            }
        }

        /// <summary>
        /// Every article of the catalogue, keyed by its article code.
        /// </summary>
        public Dictionary<double, SearchStoreInfo> searchStoreDict = new Dictionary<double, SearchStoreInfo>();

        /// <summary>
        /// Every stair model of the catalogue, in the order of the JSON. SpecificationsViewController
        /// writes the turn the user chose into each of them.
        /// </summary>
        public List<Stair> unfilteredStairs = new List<Stair>();

        /// <summary>
        /// The result of the last filter, in the order of the model tiles.
        /// </summary>
        public List<Stair> filteredStairs = new List<Stair>();

        /// <summary>
        /// The stair chosen in the models view, which SceneManager builds and the panels edit.
        /// </summary>
        public Stair finalStair;

        private Enums.FamilyType currentSelectedFamily = Enums.FamilyType.NONE;

        public Enums.FamilyType CurrentSelectedFamily
        {
            get
            {
                return currentSelectedFamily;
            }
            set
            {
                currentSelectedFamily = value;
            }
        }

        void Awake()
        {
            filterHandler = this;

            // Catalogue and choices are made at start only, never taken from the scene.
            searchStoreDict = new Dictionary<double, SearchStoreInfo>();
            unfilteredStairs = new List<Stair>();
            filteredStairs = new List<Stair>();
            finalStair = null;

            // The articles go first: a stair's parts copy their barcode and texts from them.
            LoadSearchStore();
            LoadStairs();
        }

        private void LoadSearchStore()
        {
            TextAsset searchStoreText = Resources.Load("JSON/SearchStore") as TextAsset;

            if (searchStoreText == null)
            {
                Debug.Log("JSON/SearchStore is missing from Resources");
                return;
            }

            JSONNode articles = JSON.Parse(searchStoreText.text);

            for (int i = 0; i < articles.Count; i++)
            {
                SearchStoreInfo article = new SearchStoreInfo(articles[i].ToString(), true);
                searchStoreDict[article.ArticoleCode] = article;
            }
        }

        private void LoadStairs()
        {
            TextAsset stairsText = Resources.Load("JSON/Stairs") as TextAsset;

            if (stairsText == null)
            {
                Debug.Log("JSON/Stairs is missing from Resources");
                return;
            }

            JSONNode models = JSON.Parse(stairsText.text);

            for (int i = 0; i < models.Count; i++)
            {
                unfilteredStairs.Add(new Stair(models[i].ToString()));
            }
        }

        /// <summary>
        /// The catalogue's stairs whose family is the enum's name, in catalogue order.
        /// </summary>
        public List<Stair> LoadStairFromFamily(Enums.FamilyType family)
        {
            List<Stair> stairsOfFamily = new List<Stair>();

            for (int i = 0; i < unfilteredStairs.Count; i++)
            {
                if (unfilteredStairs[i].IsFamilyEqualTo(family.ToString()))
                {
                    stairsOfFamily.Add(unfilteredStairs[i]);
                }
            }

            return stairsOfFamily;
        }

        /// <summary>
        /// filteredStairs was filled for that family, so its tile index is the stair's index.
        /// </summary>
        public void SetFinalStair(int index, Enums.FamilyType family)
        {
            finalStair = filteredStairs[index];
        }

        /// <summary>
        /// Modern, space saver and loft ladder forms. A width of 0 means a straight stair, which has
        /// no width to check.
        /// </summary>
        public void FilterStairs(Enums.StairType stairType, double length, double width, double heightFloorCeiling, double lengthCavity, double widthCavity)
        {
            List<Stair> result = new List<Stair>();

            foreach (Stair stair in StairsOfFamilyAndType(CurrentSelectedFamily, StairTypeName(stairType)))
            {
                if (IsTurnOffered(stair) &&
                    IsWidthCorrect(stair.Parametres, width) &&
                    IsCeilingOpeningCorrect(stair.Parametres, lengthCavity, widthCavity) &&
                    IsHeightReached(stair, heightFloorCeiling, MaxHeight(stair.Parametres), h => IsHeightAndLengthCorrect(stair.Parametres, h, length)))
                {
                    result.Add(stair);
                }
            }

            filteredStairs = result;
        }

        /// <summary>
        /// Classic forms: as FilterStairs, and the model must come with or without its railing as
        /// the user chose.
        /// </summary>
        public void FilterClassic(bool withRailing, Enums.StairType stairType, double length, double width, double heightFloorCeiling, double lengthCavity, double widthCavity)
        {
            List<Stair> result = new List<Stair>();

            foreach (Stair stair in StairsOfFamilyAndType(CurrentSelectedFamily, StairTypeName(stairType)))
            {
                if (HasDefaultRailing(stair) == withRailing &&
                    IsTurnOffered(stair) &&
                    IsWidthCorrect(stair.Parametres, width) &&
                    IsCeilingOpeningCorrect(stair.Parametres, lengthCavity, widthCavity) &&
                    IsHeightReached(stair, heightFloorCeiling, MaxHeight(stair.Parametres), h => IsHeightAndLengthCorrect(stair.Parametres, h, length)))
                {
                    result.Add(stair);
                }
            }

            filteredStairs = result;
        }

        /// <summary>
        /// U-shaped form: both side lengths, the width and the floor-to-ceiling range, and the
        /// ceiling opening given as a left and a right length.
        /// </summary>
        public void FilterStairsUShape(Enums.StairType stairType, double lengthLeft, double lengthRight, double width, double heightFloorCeiling, double lengthLeftCavity, double lengthRightCavity, double widthCavity)
        {
            List<Stair> result = new List<Stair>();

            foreach (Stair stair in StairsOfFamilyAndType(CurrentSelectedFamily, StairTypeName(stairType)))
            {
                if (IsTurnOffered(stair) &&
                    AreLengthsLeftAndRightCorrect(stair.Parametres, lengthLeft, lengthRight) &&
                    IsWidthCorrect(stair.Parametres, width) &&
                    IsCeilingOpeningLeftAndRightCorrect(stair.Parametres, lengthLeftCavity, lengthRightCavity, widthCavity) &&
                    IsHeightReached(stair, heightFloorCeiling, MaxHeight(stair.Parametres), h => IsHeightFloorCeilingCorrect(stair.Parametres, h)))
                {
                    result.Add(stair);
                }
            }

            filteredStairs = result;
        }

        /// <summary>
        /// Inside spiral form: the floor-to-ceiling range and the ceiling opening.
        /// </summary>
        public void FilterStairsSpiral(double heightFloorCeiling, double lengthCavity, double widthCavity)
        {
            List<Stair> result = new List<Stair>();

            foreach (Stair stair in StairsOfFamilyAndType(CurrentSelectedFamily, "spiral"))
            {
                if (IsTurnOffered(stair) &&
                    IsCeilingOpeningCorrect(stair.Parametres, lengthCavity, widthCavity) &&
                    IsHeightReached(stair, heightFloorCeiling, MaxHeight(stair.Parametres), h => IsHeightFloorCeilingCorrect(stair.Parametres, h)))
                {
                    result.Add(stair);
                }
            }

            filteredStairs = result;
        }

        /// <summary>
        /// Outside straight form. Outside stairs check only the lower bound of the opening width.
        /// </summary>
        public void FilterStairsExteriorSimple(Enums.StairType stairType, double length, double width, double heightFloorCeiling, double lengthCavity, double widthCavity)
        {
            List<Stair> result = new List<Stair>();

            foreach (Stair stair in StairsOfFamilyAndType(Enums.FamilyType.OUTSIDE, StairTypeName(stairType)))
            {
                if (IsWidthCorrect(stair.Parametres, width) &&
                    IsCeilingOpeningForExteriorCorrect(stair.Parametres, lengthCavity, widthCavity) &&
                    IsHeightReached(stair, heightFloorCeiling, MaxHeight(stair.Parametres), h => IsHeightAndLengthCorrect(stair.Parametres, h, length)))
                {
                    result.Add(stair);
                }
            }

            filteredStairs = result;
        }

        /// <summary>
        /// Outside turning form. Its screen passes the one length it asks for as both side lengths,
        /// so both flights of the model must accept it.
        /// </summary>
        public void FilterStairsExteriorTurnanta(Enums.StairType stairType, double lengthLeft, double lengthRight, double heightFloorCeiling, double lengthCavity, double widthCavity)
        {
            List<Stair> result = new List<Stair>();

            foreach (Stair stair in StairsOfFamilyAndType(Enums.FamilyType.OUTSIDE, StairTypeName(stairType)))
            {
                if (AreLengthsLeftAndRightCorrect(stair.Parametres, lengthLeft, lengthRight) &&
                    IsCeilingOpeningForExteriorCorrect(stair.Parametres, lengthCavity, widthCavity) &&
                    IsHeightReached(stair, heightFloorCeiling, MaxHeight(stair.Parametres), h => IsHeightFloorCeilingCorrect(stair.Parametres, h)))
                {
                    result.Add(stair);
                }
            }

            filteredStairs = result;
        }

        /// <summary>
        /// Outside spiral form: the floor-to-ceiling range and the opening, its width by the lower
        /// bound only.
        /// </summary>
        public void FilterStairsSpiralExterior(double heightFloorCeiling, double lengthCavity, double widthCavity)
        {
            List<Stair> result = new List<Stair>();

            foreach (Stair stair in StairsOfFamilyAndType(Enums.FamilyType.OUTSIDE, "spiral"))
            {
                if (IsCeilingOpeningForExteriorCorrect(stair.Parametres, lengthCavity, widthCavity) &&
                    IsHeightReached(stair, heightFloorCeiling, MaxHeight(stair.Parametres), h => IsHeightFloorCeilingCorrect(stair.Parametres, h)))
                {
                    result.Add(stair);
                }
            }

            filteredStairs = result;
        }

        /// <summary>
        /// The "stairturn" strings of the catalogue: simple, turnanta, ushape (and spiral).
        /// </summary>
        private string StairTypeName(Enums.StairType stairType)
        {
            switch (stairType)
            {
                case Enums.StairType.SIMPLE:
                    return "simple";
                case Enums.StairType.TURNANTA:
                    return "turnanta";
                case Enums.StairType.U_SHAPE:
                    return "ushape";
                default:
                    return "none";
            }
        }

        private List<Stair> StairsOfFamilyAndType(Enums.FamilyType family, string stairType)
        {
            return LoadStairFromFamily(family).Where(stair => stair.StairType == stairType).ToList();
        }

        /// <summary>
        /// "With railing" means the model's selected material comes with its default railing
        /// (DefaultComponents.HasRailing, the flag the models view reads).
        /// </summary>
        private bool HasDefaultRailing(Stair stair)
        {
            return stair.HasDefaultMaterial && stair.SelectedStairMaterials.HasDefaultComponents &&
                   stair.SelectedStairMaterials.DefaultComponents.HasRailing;
        }

        /// <summary>
        /// A turning model lists its left and right articles under its stair type, and the turn the
        /// user chose is written into every stair (SpecificationsViewController.ChangeTypeOfTurn):
        /// the model must have the article of that side. Models without sides, and an undefined
        /// turn, pass.
        /// </summary>
        private bool IsTurnOffered(Stair stair)
        {
            if (!stair.HasDefaultMaterial || !stair.SelectedStairMaterials.HasDefaultComponents ||
                stair.SelectedStairMaterials.DefaultComponents.StairType == null)
            {
                return true;
            }

            StairType type = stair.SelectedStairMaterials.DefaultComponents.StairType;

            if (!type.HasDefaultTypeTurnanta && !type.HasDefaultTypeUShape)
            {
                return true;
            }

            bool hasLeft = (type.HasDefaultTypeTurnanta && type.StairTypeTurnanta.StairTypeTurnantaLeft != null) ||
                           (type.HasDefaultTypeUShape && type.StairTypeUShape.StairTypeUShapeLeft != null);
            bool hasRight = (type.HasDefaultTypeTurnanta && type.StairTypeTurnanta.StairTypeTurnantaRight != null) ||
                            (type.HasDefaultTypeUShape && type.StairTypeUShape.StairTypeUShapeRight != null);

            if (stair.TurnType == Enums.StairTurned.LEFT)
            {
                return hasLeft;
            }
            if (stair.TurnType == Enums.StairTurned.RIGHT)
            {
                return hasRight;
            }
            return true;
        }

        /// <summary>
        /// The height check, helped by the parts that raise a stair. Where the height is above the
        /// highest the model reaches, a socle, then an extra step, then a second extra step (each only
        /// where the selected material has it) make up for it by their "value"
        /// (SearchStoreInfo.ComponentHeight), and the rest of the height is checked. The parts used
        /// are recorded in IsFinalStairWithSocle, IsFinalStairWithExtraStep and
        /// IsFinalStairWithExtraExtraStep, which the models view, the 3D view and the price view read.
        /// </summary>
        private bool IsHeightReached(Stair stair, double heightFloorCeiling, double maxHeight, System.Func<double, bool> isHeightCorrect)
        {
            stair.IsFinalStairWithSocle = false;
            stair.IsFinalStairWithExtraStep = false;
            stair.IsFinalStairWithExtraExtraStep = false;

            double heightLeft = heightFloorCeiling;
            bool withSocle = false;
            bool withExtraStep = false;
            bool withExtraExtraStep = false;

            if (stair.HasDefaultMaterial && stair.SelectedStairMaterials.HasDefaultComponents)
            {
                DefaultComponents defaultComponents = stair.SelectedStairMaterials.DefaultComponents;

                if (heightLeft > maxHeight && defaultComponents.HasSocle)
                {
                    heightLeft -= defaultComponents.StairSocle.SearchStoreInfo.ComponentHeight;
                    withSocle = true;
                }
                if (heightLeft > maxHeight && defaultComponents.HasExtraStep)
                {
                    heightLeft -= defaultComponents.ExtraStep.SearchStoreInfo.ComponentHeight;
                    withExtraStep = true;
                }
                if (heightLeft > maxHeight && defaultComponents.HasExtraExtraStep)
                {
                    heightLeft -= defaultComponents.ExtraExtraStep.SearchStoreInfo.ComponentHeight;
                    withExtraExtraStep = true;
                }
            }

            if (!isHeightCorrect(heightLeft))
            {
                return false;
            }

            stair.IsFinalStairWithSocle = withSocle;
            stair.IsFinalStairWithExtraStep = withExtraStep;
            stair.IsFinalStairWithExtraExtraStep = withExtraExtraStep;
            return true;
        }

        /// <summary>
        /// The highest height the model's table or floor-to-ceiling range reaches.
        /// </summary>
        private double MaxHeight(Parametres parametres)
        {
            if (parametres.IsLengthLeftAndRight)
            {
                return parametres.HeightFloorCeiling.GetMaxHeightU();
            }
            if (parametres.Height != null && parametres.Height.heightAndLenghtDictionary != null &&
                parametres.Height.heightAndLenghtDictionary.Count > 0)
            {
                return parametres.Height.heightAndLenghtDictionary.Keys.Max();
            }
            return 0;
        }

        /// <summary>
        /// The height/length table pairs each height with the length the stair takes at it. The
        /// height must lie between the table's smallest and largest height (both included); it is
        /// served by the first table height at or above it, whose length must fit in the user's
        /// length.
        /// </summary>
        private bool IsHeightAndLengthCorrect(Parametres parametres, double height, double length)
        {
            if (parametres.IsLengthLeftAndRight || parametres.Height == null || parametres.Height.heightAndLenghtDictionary == null ||
                parametres.Height.heightAndLenghtDictionary.Count == 0)
            {
                return false;
            }

            Dictionary<double, double> heightAndLength = parametres.Height.heightAndLenghtDictionary;

            if (height < heightAndLength.Keys.Min() || height > heightAndLength.Keys.Max())
            {
                return false;
            }

            double tableHeight = heightAndLength.Keys.Where(h => h >= height).Min();

            return heightAndLength[tableHeight] <= length;
        }

        private bool IsHeightFloorCeilingCorrect(Parametres parametres, double height)
        {
            return parametres.IsLengthLeftAndRight && parametres.HeightFloorCeiling.IsHeightCorrect(height);
        }

        private bool AreLengthsLeftAndRightCorrect(Parametres parametres, double lengthLeft, double lengthRight)
        {
            return parametres.IsLengthLeftAndRight &&
                   parametres.LengthLeft.IsLengthCorrect(lengthLeft) &&
                   parametres.LengthRight.IsLengthCorrect(lengthRight);
        }

        /// <summary>
        /// Between the smallest and largest width of the model, both included; a width of 0 (a
        /// straight stair) is not checked.
        /// </summary>
        private bool IsWidthCorrect(Parametres parametres, double width)
        {
            if (width == 0)
            {
                return true;
            }

            return parametres.IsWidth && parametres.Width.WidthListValues.Count > 0 &&
                   parametres.Width.WidthListValues.Min() <= width && width <= parametres.Width.WidthListValues.Max();
        }

        private bool IsCeilingOpeningCorrect(Parametres parametres, double lengthCavity, double widthCavity)
        {
            return parametres.CeilingOpening.Lenght != null &&
                   parametres.CeilingOpening.IsCeilingOpeningLengthCorrect(lengthCavity) &&
                   parametres.CeilingOpening.IsCeilingOpeningWidthCorrect(widthCavity);
        }

        private bool IsCeilingOpeningLeftAndRightCorrect(Parametres parametres, double lengthLeftCavity, double lengthRightCavity, double widthCavity)
        {
            return parametres.CeilingOpening.LenghtLeft != null && parametres.CeilingOpening.LengthRight != null &&
                   parametres.CeilingOpening.IsCeilingOpeningLengthLeftSideCorrect(lengthLeftCavity) &&
                   parametres.CeilingOpening.IsCeilingOpeningLengthRightSideCorrect(lengthRightCavity) &&
                   parametres.CeilingOpening.IsCeilingOpeningWidthCorrect(widthCavity);
        }

        private bool IsCeilingOpeningForExteriorCorrect(Parametres parametres, double lengthCavity, double widthCavity)
        {
            return parametres.CeilingOpening.Lenght != null &&
                   parametres.CeilingOpening.IsCeilingOpeningLengthCorrect(lengthCavity) &&
                   parametres.CeilingOpening.IsCeilingOpeningWidthCorrectForExteriorStairs(widthCavity);
        }
    }
}
