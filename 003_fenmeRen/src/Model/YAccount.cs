/*
 * Holds an account balance, stored as a float with a double view, and the time it was last
 * updated.
 */
using System;

namespace fenmeRen.Model
{
    public class YAccount
    {
        public float CurrentBalance;

        public YAccount()
        {
        }

        public double Balance
        {
            get { return CurrentBalance; }
            // Narrows to float, so 123456789.0 is stored as 123456792.
            set { CurrentBalance = (float)value; }
        }

        public DateTime? LastUpdatedDtUtc
        {
            get;
            set;
        }
    }
}
