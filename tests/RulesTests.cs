/*
 * Checks the helpers that need no form or server: clientDataParse reads and rewrites
 * comma-separated tag:value messages, and CommonFunc reads and writes INI keys.
 */
using System;
using System.IO;
using Xunit;

namespace GardaVan.Tests
{
    /// <summary>
    /// 메세지 파싱과 INI 읽기/쓰기 규칙
    /// </summary>
    public class RulesTests
    {
        [Fact]
        public void MessageParsingReadsTagsAndDefaultsMissingOnes()
        {
            // The empty stoploss reads as 0 and the absent market tag reads as an empty string.
            clientDataParse parse = new clientDataParse("userkey:K,symbol:btc,side:sell,stoploss:,qty:500,orderposition:yes,msg:hi");
            Assert.Equal("sell", parse.getSide());
            Assert.Equal("btc", parse.getCoinname());
            Assert.Equal("yes", parse.getPositionClear());
            Assert.Equal(500, parse.getQty());
            Assert.Equal(0, parse.getStopLoss());
            Assert.Equal("", parse.getMarket());
        }

        [Fact]
        public void TagChangeReplacesAddsAndEmpties()
        {
            clientDataParse parse = new clientDataParse();
            // For an existing tag, only its value is replaced.
            string msg = parse.getTagValueChange("{userkey:K,qty:5,msg:a}", "qty", "50");
            Assert.Equal("{userkey:K,qty:50,msg:a}", msg);
            // A missing tag is appended just before the closing brace.
            Assert.Equal("{userkey:K,qty:50,msg:a,market:bitmex}", parse.getTagValueChange(msg, "market", "bitmex"));
            // An empty value keeps the tag, with nothing after the colon.
            Assert.Equal("{userkey:,qty:50,msg:a}", parse.getTagValueChange(msg, "userkey", ""));
        }

        [Fact]
        public void IniKeepsOtherSectionsAndKeys()
        {
            // A new temp name means the file does not exist yet, and reading from it gives "".
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
            Assert.Equal("", CommonFunc.GetIniValue("UserInfo", "txtQty", path));

            File.WriteAllLines(path, new[] { "[Server]", "SiteUrl=http://127.0.0.1:8090", "", "[UserInfo]", "txtQty=10" });
            // Updating a key, adding a key and adding a whole section must each leave the other
            // lines intact. SiteUrl under Other stays separate from SiteUrl under Server.
            CommonFunc.SetIniValue("UserInfo", "txtQty", "20", path);
            CommonFunc.SetIniValue("UserInfo", "comSide", "sell", path);
            CommonFunc.SetIniValue("Other", "SiteUrl", "x", path);

            Assert.Equal("20", CommonFunc.GetIniValue("UserInfo", "txtQty", path));
            Assert.Equal("sell", CommonFunc.GetIniValue("UserInfo", "comSide", path));
            Assert.Equal("http://127.0.0.1:8090", CommonFunc.GetIniValue("Server", "SiteUrl", path));
            Assert.Equal("x", CommonFunc.GetIniValue("Other", "SiteUrl", path));
            Assert.Equal("", CommonFunc.GetIniValue("Server", "RelayHost", path));
            File.Delete(path);
        }
    }
}
