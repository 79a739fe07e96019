/*
 * Checks three things: WCFUri builds net.pipe addresses from a user name, a translated part and an
 * optional suffix; ByteSizeFormatter picks a unit and its label; and NetworkHelper.GetLocalIP
 * returns this host's last IPv4 address.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using App;
using Common.Core;
using Xunit;
using ZalraDor.Model;

namespace Tests
{
    public sealed class ZalraDorTests
    {
        [Fact]
        public void ServiceUrisJoinTheirParts()
        {
            string suffix = Guid.NewGuid().ToString("N");
            Uri single = WCFUri.GetSingleInstanceServiceUri(suffix).Uri;
            // The translated part is built with the same TranslateHelper call, so the test holds
            // whatever that call returns; each part is escaped on its own.
            Assert.Equal(new Uri("net.pipe://localhost/" + Uri.EscapeDataString(WCFUri.AppUserName) + "/"
                + Uri.EscapeDataString(TranslateHelper._("EVFKn/1dKKRCTXlixlrH/w==")) + "/" + suffix), single);

            Uri logging = WCFUri.GetLoggingServiceUri().Uri;
            Assert.Equal(new Uri("net.pipe://localhost/" + Uri.EscapeDataString(WCFUri.SystemUserName) + "/"
                + Uri.EscapeDataString(TranslateHelper._("rUkF8hjsreI/7ast0O2AgA=="))), logging);

            WCFUri plain = new WCFUri();
            Assert.Equal(new Uri("net.pipe://localhost/" + Uri.EscapeDataString(plain.Domain) + "/"
                + Uri.EscapeDataString(plain.BaseUriStaticPart)), plain.Uri);
        }

        [Fact]
        public void ByteSizesTakeTheirUnitLabels()
        {
            CultureInfo invariant = CultureInfo.InvariantCulture;
            // Zero has its own label, and the fourth argument picks the Full form.
            Assert.Equal("ZeroBytesCount", ByteSizeFormatter.FormatByteSize(0, invariant, true, false));
            Assert.Equal("ZeroBytesCountFull", ByteSizeFormatter.FormatByteSize(0, invariant, true, true));
            Assert.Equal("1023 B", ByteSizeFormatter.FormatByteSize(1023, invariant, true, false));
            Assert.Equal("1.5 Kb", ByteSizeFormatter.FormatByteSize(1536, invariant, true, false));
            // With the third argument false, 1536 bytes, which is 1.5 Kb, rounds to 2.
            Assert.Equal("2 KbFull", ByteSizeFormatter.FormatByteSize(1536, invariant, false, true));
            // 1536 << 10 is 1.5 × 2^20 bytes, and de-DE writes the decimal comma.
            Assert.Equal("1,5 Mb", ByteSizeFormatter.FormatByteSize(1536L << 10, new CultureInfo("de-DE"), true, false));
            // 3 << 40 bytes is 3072 × 2^30, so Gb is the largest unit used.
            Assert.Equal("3072 Gb", ByteSizeFormatter.FormatByteSize(3L << 40, invariant, true, false));
        }

        [Fact]
        public void LocalIpIsTheLastIPv4AddressOfThisHost()
        {
            IPAddress last = Dns.GetHostEntry(Dns.GetHostName()).AddressList
                .LastOrDefault(ip => ip.AddressFamily == AddressFamily.InterNetwork);
            // A host with no IPv4 address gives an empty string.
            Assert.Equal(last == null ? "" : last.ToString(), NetworkHelper.GetLocalIP());
        }
    }
}
