/*
 * Small holders for single stair parts (support, palier step, step, receptor, railing, palier),
 * each read from JSON with SimpleJSON. Most constructors look for a searchStoreInfo block. When it
 * is present, they parse it into a SearchStoreInfo, keep the prefab passed in, and switch the
 * part's default flag on. When it is absent, the prefab is dropped and the flag stays off. The
 * parameterless constructors give a part with no prefab, no store info and no default.
 * SceneManager reads the prefab properties to decide whether to instantiate each part.
 */
using UnityEngine;
using SimpleJSON;

namespace Dalnolor
{
	public class StairSupport
	{
        private SearchStoreInfo searchStoreInfo;
  		
        private GameObject supportPrefab;

        private bool isDefaultSupportOn;

        public StairSupport()
        {
            searchStoreInfo = null;
            supportPrefab = null;
            isDefaultSupportOn = false;
        }

		/// <summary>
		/// The prefab is kept only when store info exists, so a support without it has a null
		/// prefab and SceneManager then builds none.
		/// </summary>
		public StairSupport(string stringJson, GameObject supportPrefab)
		{
			var N = JSON.Parse(stringJson);

			if (!string.IsNullOrEmpty(N["searchStoreInfo"].ToString()))
			{
                searchStoreInfo = new SearchStoreInfo(N["searchStoreInfo"].ToString());
                this.supportPrefab = supportPrefab;
                isDefaultSupportOn = true;
            }
            else
            {
                isDefaultSupportOn = false;
            }
		}

        public SearchStoreInfo SearchStoreInfo
        {
            get
            {
                return searchStoreInfo;
            }
        }

        public GameObject SupportPrefab
        {
            get
            {
                return supportPrefab;
            }
        }

        public bool IsDefaultSupport
        {
            get
            {
                return isDefaultSupportOn;
            }
        }
	}

    public class StairStepPalier
    {
        private SearchStoreInfo searchStoreInfo;

        private bool isDefaultStepsPalierOn;

        public StairStepPalier()
        {
            searchStoreInfo = null;
            isDefaultStepsPalierOn = false;
        }

        public StairStepPalier(string stringJson)
        {
            var N = JSON.Parse(stringJson);

            // The assignment inside the condition stores whether store info is present and also
            // gates parsing it.
            if (isDefaultStepsPalierOn = !string.IsNullOrEmpty(N["searchStoreInfo"].ToString()))
            {
                searchStoreInfo = new SearchStoreInfo(N["searchStoreInfo"].ToString());
            }
        }

        public bool IsDefaultStepPalierOn
        {
            get
            {
                return isDefaultStepsPalierOn;
            }
        }

        public SearchStoreInfo SearchStoreInfo
        {
            get
            {
                return searchStoreInfo;
            }
        }
    }

	public class StairStep
	{
        private SearchStoreInfo searchStoreInfo;
		
		private GameObject stepsPrefab;

        private bool isDefaultStepsOn;

        public StairStep()
        {
            searchStoreInfo = null;
            stepsPrefab = null;
            isDefaultStepsOn = false;
        }

		/// <summary>
		/// Chains to the parameterless constructor, so a null or empty string leaves the step empty
		/// and off.
		/// </summary>
		public StairStep (string stringJson, GameObject stepsPrefab) : this()
		{
            if (!string.IsNullOrEmpty(stringJson))
            {
                var N = JSON.Parse(stringJson);
                if (!string.IsNullOrEmpty(N["searchStoreInfo"].ToString()))
                {
                    searchStoreInfo = new SearchStoreInfo(N["searchStoreInfo"].ToString());
                    this.stepsPrefab = stepsPrefab;
                    isDefaultStepsOn = true;
                }
            }
		}
		
        public bool IsDefaultStepsOn
        {
            get
            {
                return isDefaultStepsOn;
            }
        }

        public SearchStoreInfo SearchStoreInfo
        {
            get
            {
                return searchStoreInfo;
            }
        }

        public GameObject StepsPrefab
        {
            get
            {
                return stepsPrefab;
            }
        }
	}

    public class StairReceptor
    {
        private SearchStoreInfo searchStoreInfo;

        private bool isDefaultStairReceptor;

        public StairReceptor()
        {
            searchStoreInfo = null;
            isDefaultStairReceptor = false;
        }

        public StairReceptor(string stringJson)
        {
            var N = JSON.Parse(stringJson);

            // An empty parse result, or one without store info, leaves the receptor off with no
            // store info.
            if (N == null || string.IsNullOrEmpty(N["searchStoreInfo"].ToString()))
            {
                searchStoreInfo = null;
                return;
            }

            searchStoreInfo = new SearchStoreInfo(N["searchStoreInfo"].ToString());
            // Set only when store info was parsed; the early return leaves it false.
            isDefaultStairReceptor = true;
        }

        public SearchStoreInfo SearchStoreInfo
        {
            get
            {
                return searchStoreInfo;
            }
        }

        public bool IsDefaultStairReceptor
        {
            get
            {
                return isDefaultStairReceptor;
            }
        }
    }

	public class StairRailing
	{
		private SearchStoreInfo searchStoreInfo;

		private GameObject railingPrefab;

        private bool isDefaultRailingOn;

        public StairRailing()
        {
            searchStoreInfo = null;
            railingPrefab = null;
            isDefaultRailingOn = false;
        }

		public StairRailing(string stringJson, GameObject railingPrefab)
		{
			var N = JSON.Parse(stringJson);

			if (!string.IsNullOrEmpty(N["searchStoreInfo"].ToString()))
			{
                searchStoreInfo = new SearchStoreInfo(N["searchStoreInfo"].ToString());
				this.railingPrefab = railingPrefab;
                isDefaultRailingOn = true;
			}
            else
            {
                isDefaultRailingOn = false;
            }
		}

        public bool IsDefaultRailingOn
        {
            get
            {
                return isDefaultRailingOn;
            }
            // Writable so Stair can switch the default railing on for the models in its list.
            set
            {
                isDefaultRailingOn = value;
            }
        }

		public SearchStoreInfo SearchStoreInfo
		{
			get
			{
				return searchStoreInfo;
			}
		}

		public GameObject RailingPrefab
		{
			get
			{
				return railingPrefab;
			}
		}
	}

	public class StairPalier
	{
		private SearchStoreInfo searchStoreInfo;

		private GameObject palierPrefab;

        private bool isDefaultPalierOn;

        public StairPalier()
        {
            searchStoreInfo = null;
            palierPrefab = null;
            isDefaultPalierOn = false;
        }

		public StairPalier(string stringJson, GameObject palierPrefab)
		{
            // Unlike the other parts, the default flag follows only whether the JSON string is
            // non-empty. A palier with JSON but no store info is therefore marked default while
            // its prefab stays null.
            if (isDefaultPalierOn = !string.IsNullOrEmpty(stringJson))
            {
                var N = JSON.Parse(stringJson);
                if (!string.IsNullOrEmpty(N["searchStoreInfo"].ToString()))
                {
                    searchStoreInfo = new SearchStoreInfo(N["searchStoreInfo"].ToString());
                    this.palierPrefab = palierPrefab;
                }
            }
		}

		public SearchStoreInfo SearchStoreInfo
		{
			get
			{
				return searchStoreInfo;
			}
		}

		/// <summary>
		/// Returns the palier prefab; SceneManager instantiates the palier from this.
		/// </summary>
		public GameObject PlatfromPrefab
		{
			get
			{
				return palierPrefab;
			}
		}

        public bool IsDefaultPalierOn
        {
            get
            {
                return isDefaultPalierOn;
            }
        }
	}
}
