/*
 * Formats a byte count as a short readable string in 1024-based units from B to EB.
 */
using System;
namespace AnimalsOfCostaRica.Core.Helpers
{
    public static class NumericExtensions
    {
        public static string ToReadableHardDriveSpace(this long i)
        {
            // Thresholds are tested on the magnitude, while the shifts use the signed value, so
            // negative sizes keep their sign.
            var absoluteI = i < 0 ? -i : i;
            string suffix;
            double readable;
            // Each branch shifts ten bits less than its unit, and the final division by 1024
            // supplies the last ten bits while keeping two decimals. For example, 1,572,864 bytes
            // passes the MB test, shifts to 1536, divides to 1.5 and prints "1.5 MB".
            if (absoluteI >= 0x1000000000000000) // Exabyte
            {
                suffix = "EB";
                readable = i >> 50;
            }
            else if (absoluteI >= 0x4000000000000) // Petabyte
            {
                suffix = "PB";
                readable = i >> 40;
            }
            else if (absoluteI >= 0x10000000000) // Terabyte
            {
                suffix = "TB";
                readable = i >> 30;
            }
            else if (absoluteI >= 0x40000000) // Gigabyte
            {
                suffix = "GB";
                readable = i >> 20;
            }
            else if (absoluteI >= 0x100000) // Megabyte
            {
                suffix = "MB";
                readable = i >> 10;
            }
            else if (absoluteI >= 0x400) // Kilobyte
            {
                suffix = "KB";
                readable = i;
            }
            else
            {
                // Values under 1024 print as whole bytes; for example, 500 gives "500 B".
                return i.ToString("0 B"); // Byte
            }
            readable = (readable / 1024);
            return readable.ToString("0.## ") + suffix;
        }
    }
}
