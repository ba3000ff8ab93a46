/*
 * Unit checks of the JSON reader and the IP header reader, which need no window or network. The
 * JSON tests cover each value kind, every string escape, and a set of malformed inputs that must
 * raise FormatException. The header test builds a bare packet and reads its protocol field.
 */
using System;
using System.IO;
using FlashPack.JSON;
using FlashPack.Sniff;
using Xunit;

namespace FlashPack.Tests
{
    public class RuleTests
    {
        [Fact]
        public void JsonParserReadsEveryKind()
        {
            JsonObject obj = new JsonParser(new StringReader(
                " { \"s\": \"text\", \"n\": -1.5e2, \"t\": true, \"f\": false, \"z\": null, \"a\": [1, \"x\", []], \"o\": {\"k\": {}} } "), true).ParseObject();

            Assert.Equal("text", obj["s"].ToString());
            Assert.Equal(JsonTypeCode.Number, obj["n"].JsonTypeCode);
            // -1.5e2 is read as a number and printed as -150, with the exponent applied.
            Assert.Equal("-150", obj["n"].ToString());
            // Assert.Same shows that true, false and null come back as shared instances rather
            // than new objects for each value.
            Assert.Same(JsonBoolean.Get(true), obj["t"]);
            Assert.Same(JsonBoolean.Get(false), obj["f"]);
            Assert.Same(JsonNull.Null, obj["z"]);
            JsonArray array = (JsonArray)obj["a"];
            Assert.Equal(new[] { "1", "x" }, new[] { array[0].ToString(), array[1].ToString() });
            Assert.Empty((JsonArray)array[2]);
            Assert.Empty((JsonObject)((JsonObject)obj["o"])["k"]);
        }

        [Fact]
        public void JsonParserReadsEscapes()
        {
            JsonObject obj = new JsonParser(new StringReader("{\"e\": \"\\\"\\\\\\/\\b\\f\\n\\r\\t\\u00e9\\u4E2D\"}"), true).ParseObject();
            Assert.Equal("\"\\/\b\f\n\r\t\u00e9\u4e2d", obj["e"].ToString());
        }

        [Theory]
        [InlineData("")]
        [InlineData("[1]")]
        [InlineData("{\"a\": 1")]
        [InlineData("{a: 1}")]
        [InlineData("{\"a\" 1}")]
        [InlineData("{\"a\": 1,}")]
        [InlineData("{\"a\": [1,]}")]
        [InlineData("{\"a\": tru}")]
        [InlineData("{\"a\": 1.2.3}")]
        [InlineData("{\"a\": \"open}")]
        [InlineData("{\"a\": \"\\q\"}")]
        [InlineData("{\"a\": \"\\u12\"}")]
        public void JsonParserThrowsOnMalformedText(string text)
        {
            Assert.Throws<FormatException>(() => new JsonParser(new StringReader(text), true).ParseObject());
        }

        [Theory]
        [InlineData(6, Protocol.TCP)]
        [InlineData(17, Protocol.UDP)]
        [InlineData(1, Protocol.Unknown)]
        public void IPHeaderReadsTheProtocolByte(byte protocol, Protocol expected)
        {
            // 0x45 marks IPv4 with a 20-byte header. Byte 9 is the protocol field, where 6 maps to
            // TCP, 17 to UDP, and another value such as 1 to Unknown.
            byte[] packet = new byte[40];
            packet[0] = 0x45;
            packet[9] = protocol;
            Assert.Equal(expected, new IPHeader(packet, packet.Length).ProtocolType);
        }
    }
}
