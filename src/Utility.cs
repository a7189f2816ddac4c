using System.Text.RegularExpressions;

namespace Norrivex
{
    public static class Utility
    {
        /// <summary>
        /// Checks the three boxes of a mail address, user@domain.tld: the user part, the domain
        /// (dots allowed between its labels) and a top-level domain of letters only.
        /// </summary>
        public static bool IsMail(string user, string domain, string tld)
        {
            return Regex.IsMatch(user ?? string.Empty, @"^[A-Za-z0-9_%+-]+(\.[A-Za-z0-9_%+-]+)*$")
                && Regex.IsMatch(domain ?? string.Empty, @"^[A-Za-z0-9]([A-Za-z0-9-]*[A-Za-z0-9])?(\.[A-Za-z0-9]([A-Za-z0-9-]*[A-Za-z0-9])?)*$")
                && Regex.IsMatch(tld ?? string.Empty, @"^[A-Za-z]{2,}$");
        }
    }
}
