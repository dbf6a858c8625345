/*
 * Inclusive bounds check: a value equal to Min or Max counts as inside, and if Min is above Max no
 * value does.
 */
using System;

namespace MeltaRa.Utillities
{
    [Serializable]
    public class Range
    {
        public float Min;
        public float Max;

        public bool WithinRange(float value)
        {
            return Min <= value && Max >= value;
        }
    }
}
