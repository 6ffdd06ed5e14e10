/*
 * Pairs a customization kind with a count, defaulting to NONE and 1; the two-argument constructor
 * chains to the default, then overwrites both.
 */
using UnityEngine;
using Dalnolor;

namespace Dalnolor {
    public class ResultCustomize
    {
        public Enums.Customize customize;
        public int count;

        public ResultCustomize()
        {
            customize = Enums.Customize.NONE;
            count = 1;
        }

        public ResultCustomize(Enums.Customize type, int count) : this()
        {
            this.customize = type;
            this.count = count;
        }
    }
}
