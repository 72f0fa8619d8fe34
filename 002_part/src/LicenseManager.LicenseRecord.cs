using System;

public static partial class LicenseManager
{
    /// <summary>
    /// Setters over the fields declared in LicenseManager.cs, overloaded by type: FetchRecords fills
    /// a record column by column in field order, so the n-th setter call of a type sets the n-th
    /// field of that type. hh reads back the string set by fi(string).
    /// </summary>
    public partial struct LicenseRecord
    {
        public void fi(int value)
        {
            fa = value;
        }

        public void fi(string value)
        {
            fb = value;
        }

        public string hh()
        {
            return fb;
        }

        public void fj(int value)
        {
            fc = value;
        }

        public void fk(int value)
        {
            fd = value;
        }

        public void fj(string value)
        {
            fe = value;
        }

        public void fi(DateTime value)
        {
            ff = value;
        }

        public void fl(int value)
        {
            fg = value;
        }

        public void fi(bool value)
        {
            fh = value;
        }
    }
}
