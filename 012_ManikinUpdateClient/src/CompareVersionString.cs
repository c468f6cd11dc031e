/*
 * Decides whether one dotted version string is newer than another. It compares the first, second
 * and third parts as integers, in that order, and then an optional build number written in
 * brackets after the third part. The first part that differs decides the result, and equal
 * versions give false. A current version whose first part is not an integer counts as older than
 * any new version.
 */
using System;
using System.Collections.Generic;

namespace ManikinUpdateClient
{
    internal static class CompareVersionString
    {
        /// <summary>
        /// Checks if version is greater than currentVersion
        /// </summary>
        /// <param name="newVersion">version string to check</param>
        /// <param name="currentVersion">version string parameter to check</param>
        /// <returns>true if newVersion is greater that currentVersion, false otherwise</returns>
        public static bool isVersionGreater(string newVersion, string currentVersion)
        {
            // Both strings need at least three dot-separated parts unless an earlier part already
            // decides. Missing parts throw IndexOutOfRangeException, and non-numeric parts throw
            // FormatException.
            string[] newVersionParts = newVersion.Split('.');
            string[] currentVersionParts = currentVersion.Split('.');
            int tmp;
            if (!int.TryParse(currentVersionParts[0], out tmp))
            {
                return true;
            }
            if (int.Parse(newVersionParts[0]) < int.Parse(currentVersionParts[0]))
            {
                return false;
            }
            else if (int.Parse(newVersionParts[0]) > int.Parse(currentVersionParts[0]))
            {
                return true;
            }
            else if (int.Parse(newVersionParts[1]) < int.Parse(currentVersionParts[1]))
            {
                return false;
            }
            else if (int.Parse(newVersionParts[1]) > int.Parse(currentVersionParts[1]))
            {
                return true;
            }
            // Both build numbers default to "0", so "2.1.5" and "2.1.5 (b 0)" compare as equal.
            string currentBuildNumber = "0";
            string newBuildNumber = "0";
            int pos = 0;
            // Example for the third part "5 (build 123)": pos finds " (", and the next space after
            // it comes just before "123)". Dropping the closing bracket leaves "123", and the part
            // itself is cut back to "5".
            if (-1 != (pos = newVersionParts[2].IndexOf(" (")))
            {
                // new version contains a build number in brackets. Remove it and keep it in a variable
                int pos_start = newVersionParts[2].IndexOf(" ", pos + 2);
                newBuildNumber = newVersionParts[2].Substring(pos_start + 1);
                newBuildNumber = newBuildNumber.Remove(newBuildNumber.Length - 1);
                newVersionParts[2] = newVersionParts[2].Remove(pos);
            }

            if (-1 != (pos = currentVersionParts[2].IndexOf(" (")))
            {
                int pos_start = currentVersionParts[2].IndexOf(" ", pos + 2);
                currentBuildNumber = currentVersionParts[2].Substring(pos_start + 1);
                currentBuildNumber = currentBuildNumber.Remove(currentBuildNumber.Length - 1);
                currentVersionParts[2] = currentVersionParts[2].Remove(pos);
            }

            // Example: "2.1.5 (b 7)" against "2.1.5 (b 3)" passes the third-part checks as equal,
            // and then 7 > 3 returns true.
            if (int.Parse(newVersionParts[2]) < int.Parse(currentVersionParts[2]))
            {
                return false;
            }
            else if (int.Parse(newVersionParts[2]) > int.Parse(currentVersionParts[2]))
            {
                return true;
            }
            else if (int.Parse(newBuildNumber) < int.Parse(currentBuildNumber))
            {
                return false;
            }
            else if (int.Parse(newBuildNumber) > int.Parse(currentBuildNumber))
            {
                return true;
            }

            // if we get here, the versions must be equal
            return false;
        }
    }
}
