/*
 * Covers the rules that need no server or window: the order of the username and password checks,
 * the MD5 helper, how HTTP proxies parse anonymity text, and the six column comparers.
 * ComparersOrderAndReverseAndReject builds two proxies that differ only in the column under test,
 * and Create maps each column name to its comparer.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using CuteProxy.UI.Comparer;
using CuteProxyClient.DTO;
using CuteProxyClient.Service;
using CuteProxyClient.Service.Impl;
using CuteProxyClient.UI.Comparer;
using CuteProxyClient.Util;
using Xunit;

namespace CuteProxyClient.Tests
{
    public class RulesTests
    {
        /// <summary>
        /// An empty name is caught before any other rule, and a short well-formed address passes.
        /// </summary>
        [Theory]
        [InlineData("", FieldValidationResult.FIELD_EMPTY)]
        [InlineData("a@b.cd", FieldValidationResult.FIELD_SUCCESS)]
        [InlineData("no-at-sign.example.com", FieldValidationResult.FIELD_EMAIL_FORMAT)]
        // 51 characters: the length rule comes before the format rule.
        [InlineData("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa", FieldValidationResult.FIELD_TOOLONG)]
        public void UsernameRulesRunInOrder(string username, FieldValidationResult expected)
        {
            Assert.Equal(expected, new FieldValidationServiceImpl().validateUsername(username));
        }

        /// <summary>
        /// "a$b" gives too short rather than special characters, and the 51-character case starting
        /// with "$" gives too long, so both length rules run before the character rule; a null
        /// password counts as empty.
        /// </summary>
        [Theory]
        [InlineData(null, FieldValidationResult.FIELD_EMPTY)]
        [InlineData("a$b", FieldValidationResult.FIELD_TOOSHORT)]
        [InlineData("abc123", FieldValidationResult.FIELD_SUCCESS)]
        [InlineData("abc 123", FieldValidationResult.FIELD_CONTAIN_SPECIAL_CHARS)]
        [InlineData("$bcdefghijabcdefghijabcdefghijabcdefghijabcdefghij1", FieldValidationResult.FIELD_TOOLONG)]
        public void PasswordRulesRunInOrder(string password, FieldValidationResult expected)
        {
            Assert.Equal(expected, new FieldValidationServiceImpl().validatePassword(password));
        }

        [Fact]
        public void Md5IsLowercaseHexOfUtf8()
        {
            // Fixed expected digests pin the exact output format: 32 lowercase hex characters.
            Assert.Equal("e5e86212b9af265ceaa0d65f329d0f32", Md5Util.CalculateMd5("secret1"));
            Assert.Equal("8d777f385d3dfec8815d20f7496026dc", Md5Util.CalculateMd5("data"));
        }

        [Theory]
        [InlineData("Transparent", ProxyAnonymity.TRANSPARENT, "Transparent")]
        [InlineData("Anonymous", ProxyAnonymity.ANONYMOUS, "Anonymous")]
        [InlineData("anything else", ProxyAnonymity.HIGHLY_ANONYMOUS, "Highly Anonymous")]
        public void HttpProxyAnonymityIsParsed(string text, ProxyAnonymity expected, string shown)
        {
            // The two named texts map to their levels, and any other text gives HIGHLY_ANONYMOUS,
            // shown with a space.
            HttpProxyInfo proxy = new HttpProxyInfo("http://1.2.3.4:80", "X", "XX", text);
            Assert.Equal(expected, proxy.ProxyAnonymity);
            Assert.Equal(shown, proxy.ProxyAnonymityString);
        }

        /// <summary>
        /// The names match the cases in Create.
        /// </summary>
        public static TheoryData<string> Columns = new TheoryData<string>
        {
            "NeedValidation", "ProxyCountry", "ProxyAddress", "ProxyAnonymity", "ProxyState", "ResponseTime"
        };

        /// <summary>
        /// Each comparer orders two proxies that differ in its column only, both ways, and rejects
        /// what is not a proxy of its kind.
        /// </summary>
        [Theory]
        [MemberData(nameof(Columns))]
        public void ComparersOrderAndReverseAndReject(string column)
        {
            HttpProxyInfo low = new HttpProxyInfo("http://a:1", "A", "AA", "Anonymous");
            // high equals low except in the tested column, where it takes the value expected to
            // sort later: address b, country B, Transparent anonymity.
            HttpProxyInfo high = new HttpProxyInfo(column == "ProxyAddress" ? "http://b:1" : "http://a:1",
                column == "ProxyCountry" ? "B" : "A", "AA", column == "ProxyAnonymity" ? "Transparent" : "Anonymous");
            // The remaining columns sort false before true, STATE_UNKNOWN before
            // STATE_UNAVAILABLE, and a time of 10 before no time.
            high.NeedValidation = column == "NeedValidation";
            high.ProxyState = column == "ProxyState" ? ProxyState.STATE_UNAVAILABLE : ProxyState.STATE_UNKNOWN;
            low.ResponseTime = 10;
            high.ResponseTime = column == "ResponseTime" ? null : (int?)10;

            Assert.True(Create(column, SortOrder.Ascending).Compare(low, high) < 0);
            Assert.True(Create(column, SortOrder.Descending).Compare(low, high) > 0);
            Assert.Equal(0, Create(column, SortOrder.Ascending).Compare(low, low));
            Assert.Throws<ArgumentException>(() => Create(column, SortOrder.Ascending).Compare(low, "text"));
            Assert.Throws<ArgumentException>(() => Create(column, SortOrder.Ascending).Compare(null, low));
        }

        [Fact]
        public void AnonymityComparerRejectsOtherProxyTypes()
        {
            ProxyInfo codeen = new CodeenProxyInfo("http://a:1", "A", "AA");
            // The anonymity comparer accepts only HTTP proxies, so a CodeEn proxy is rejected even
            // when compared with itself.
            Assert.Throws<ArgumentException>(() => new ProxyAnonymityComparer(SortOrder.Ascending).Compare(codeen, codeen));
        }

        private static IComparer Create(string column, SortOrder order)
        {
            switch (column)
            {
                case "NeedValidation": return new NeedValidationComparer(order);
                case "ProxyCountry": return new CountryComparer(order);
                case "ProxyAddress": return new ProxyAddressComparer(order);
                case "ProxyAnonymity": return new ProxyAnonymityComparer(order);
                case "ProxyState": return new ProxyStateComparer(order);
                // Any name not listed, including "ResponseTime", gets the response-time comparer.
                default: return new ResponseTimeComparer(order);
            }
        }
    }
}
