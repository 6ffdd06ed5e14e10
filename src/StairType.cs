/*
 * Parses the stair-type block of JSON into optional parts: a simple type, a second simple
 * component, a turning type and a U-shape, each with a has-flag. The turning and U-shape types
 * each split into left and right variants. Every leaf (simple, left or right) holds just one
 * SearchStoreInfo built from its own searchStoreInfo block. A missing key leaves its part null and
 * its flag false, so callers check the matching HasDefaultType flag before reading.
 */
using UnityEngine;
using SimpleJSON;

namespace Dalnolor
{
	public class StairType
	{
		private StairTypeSimple stairTypeSimple;
        private StairTypeTurnanta stairTypeTurnanta;
        private StairTypeUShape stairTypeUShape;
        private StairTypeSimple stairTypeSimpleSecoundComponent;

		private bool hasDefaultTypeSimple;
        private bool hasDefaultSimpleSecoundComponent;
		private bool hasDefaultTypeTurnanta;
		private bool hasDefaultTypeUShape;

		public StairType(string stringJSON)
		{		
			var N = JSON.Parse (stringJSON);

			// The assignment stores whether the key is present, and the same value decides whether
			// the part is parsed. Flag and field therefore always agree.
			if(hasDefaultTypeSimple = !string.IsNullOrEmpty(N["simple"].ToString()))
			{
				stairTypeSimple = new StairTypeSimple (N["simple"].ToString());
			}

            if (hasDefaultSimpleSecoundComponent = !string.IsNullOrEmpty(N["simpleSecoundComponent"].ToString()))
            {
                stairTypeSimpleSecoundComponent = new StairTypeSimple(N["simpleSecoundComponent"].ToString());
            }

			if (hasDefaultTypeTurnanta = !string.IsNullOrEmpty(N["turnanta"].ToString()))
			{
				stairTypeTurnanta = new StairTypeTurnanta (N["turnanta"].ToString());
			}

			if (hasDefaultTypeUShape = !string.IsNullOrEmpty(N["ushape"].ToString()))
			{
				stairTypeUShape = new StairTypeUShape (N["ushape"].ToString());
			}
		}


		public StairTypeSimple StairTypeSimple
		{
			get
			{ 
				return stairTypeSimple;
			}
		}

        public StairTypeSimple StairTypeSimpleSecoundComponent
        {
            get
            {
                return stairTypeSimpleSecoundComponent;
            }
        }

		public StairTypeTurnanta StairTypeTurnanta
		{
			get
			{ 
				return stairTypeTurnanta;
			}
		}

		public StairTypeUShape StairTypeUShape
		{
			get
			{ 
				return stairTypeUShape;
			}
		}

		public bool HasDefaultTypeSimple
		{
			get
			{ 
				return hasDefaultTypeSimple;
			}
		}

        public bool HasDefaultTypeSimpleSecoundComponent
        {
            get
            {
                return hasDefaultSimpleSecoundComponent;
            }
        }

		public bool HasDefaultTypeTurnanta
		{
			get
			{ 
				return hasDefaultTypeTurnanta;
			}
		}

		public bool HasDefaultTypeUShape
		{
			get
			{ 
				return hasDefaultTypeUShape; 
			}
		}
	}

	public class StairTypeSimple
	{
		private SearchStoreInfo searchStoreInfo;

		/// <summary>
		/// No presence check is made for searchStoreInfo here, unlike the part classes. The
		/// SearchStoreInfo is built from whatever that key yields.
		/// </summary>
		public StairTypeSimple (string stringJSON)
		{
			var N = JSON.Parse (stringJSON);

			//there is only the searchStoreInfo block in simple for now. it could supplemented in the future
			searchStoreInfo= new SearchStoreInfo(N["searchStoreInfo"].ToString());
		}

		public SearchStoreInfo SearchStoreInfo
		{
			get
			{ 
				return searchStoreInfo;
			}
		}

	}

	public class StairTypeTurnanta
	{
		private StairTypeTurnantaLeft stairTypeTurnantaLeft;
		private StairTypeTurnantaRight stairTypeTurnantaRight;

		/// <summary>
		/// A missing side leaves its field null. There are no flags at this level, so callers test
		/// each side for null.
		/// </summary>
		public StairTypeTurnanta (string stringJson)
		{
			var N = JSON.Parse (stringJson);

			if (!string.IsNullOrEmpty(N["left"].ToString()))
			{
				stairTypeTurnantaLeft = new StairTypeTurnantaLeft (N["left"].ToString());
			}

			if (!string.IsNullOrEmpty(N["right"].ToString()))
			{
				stairTypeTurnantaRight = new StairTypeTurnantaRight (N["right"].ToString());
			}
		}

		public StairTypeTurnantaLeft StairTypeTurnantaLeft
		{
			get
			{ 
				return stairTypeTurnantaLeft;
			}
		}

		public StairTypeTurnantaRight StairTypeTurnantaRight
		{
			get
			{ 
				return stairTypeTurnantaRight;
			}
		}
	}

	/// <summary>
	/// Adds nothing to StairTypeSimple; the type alone marks the side. The same holds for the other
	/// three side classes.
	/// </summary>
	public class StairTypeTurnantaLeft : StairTypeSimple
	{
		public StairTypeTurnantaLeft (string stringJSON) : base(stringJSON)
		{
			

		}
	}

	public class StairTypeTurnantaRight : StairTypeSimple
	{
		public StairTypeTurnantaRight (string stringJSON) : base(stringJSON)
		{

		}
	}

	public class StairTypeUShape
	{
		private StairTypeUShapeLeft stairTypeUShapeLeft;
		private StairTypeUShapeRight stairTypeUShapeRight;

		/// <summary>
		/// Parsed the same way as the turning type: each side is present only if its key is
		/// non-empty.
		/// </summary>
		public StairTypeUShape (string stringJson)
		{
			var N = JSON.Parse (stringJson);

			if (!string.IsNullOrEmpty(N["left"].ToString()))
			{
				stairTypeUShapeLeft = new StairTypeUShapeLeft (N["left"].ToString());
			}

			if (!string.IsNullOrEmpty(N["right"].ToString()))
			{
				stairTypeUShapeRight = new StairTypeUShapeRight (N["right"].ToString());
			}
		}

		public StairTypeUShapeLeft StairTypeUShapeLeft
		{
			get
			{ 
				return stairTypeUShapeLeft;
			}
		}

		public StairTypeUShapeRight StairTypeUShapeRight
		{
			get
			{ 
				return stairTypeUShapeRight;
			}
		}
	}

	public class StairTypeUShapeLeft : StairTypeSimple
	{
		public StairTypeUShapeLeft (string stringJSON) : base(stringJSON)
		{

		}
	}

	public class StairTypeUShapeRight : StairTypeSimple
	{
		public StairTypeUShapeRight (string stringJSON) : base(stringJSON)
		{

		}
	}
}
