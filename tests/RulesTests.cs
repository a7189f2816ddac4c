/*
 * Checks two helpers that need no window: Utility.IsMail, which judges a mail given as user,
 * domain and top-level-domain parts, and Modules.GetUserTypeActualLang, which turns a UserType
 * into its text in the current resource language.
 */
using Norrivex.Properties;
using Xunit;

namespace Norrivex.Tests
{
    public class RulesTests
    {
        /// <summary>
        /// Each false row breaks one rule: an empty part, a space, an @ or a leading dot in the
        /// user, a leading hyphen or trailing dot in the domain, or a one-letter or digit top-level
        /// domain.
        /// </summary>
        [Theory]
        [InlineData("mario.rossi", "example", "it", true)]
        [InlineData("m_r+1", "mail.example", "com", true)]
        [InlineData("", "example", "it", false)]
        [InlineData("mario rossi", "example", "it", false)]
        [InlineData("mario@x", "example", "it", false)]
        [InlineData(".mario", "example", "it", false)]
        [InlineData("mario", "", "it", false)]
        [InlineData("mario", "-example", "it", false)]
        [InlineData("mario", "example.", "it", false)]
        [InlineData("mario", "example", "i", false)]
        [InlineData("mario", "example", "i1", false)]
        public void IsMailChecksTheThreeBoxes(string user, string domain, string tld, bool expected)
        {
            Assert.Equal(expected, Utility.IsMail(user, domain, tld));
        }

        [Fact]
        public void UserTypeShowsInTheCurrentLanguage()
        {
            Assert.Equal(Resources.generico, Modules.GetUserTypeActualLang(UserType.Generico));
            Assert.Equal(Resources.agente, Modules.GetUserTypeActualLang(UserType.Agente));
            Assert.Equal(Resources.interno, Modules.GetUserTypeActualLang(UserType.Interno));
            Assert.Equal(string.Empty, Modules.GetUserTypeActualLang(string.Empty));
        }
    }
}
