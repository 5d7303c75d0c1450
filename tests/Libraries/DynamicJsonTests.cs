/*
 * Exercises the DynamicJson library through xunit facts. One fact parses text or a stream into an
 * object read both by dynamic member access and by typed Get calls. Others cover the defaults and
 * binder failures for absent members, arrays read by index, length and conversion, and in-place
 * edits followed by a serialize-and-parse round trip. The last maps JSON onto a class whose
 * DataMember names differ from its property names. Each fact parses its own object from the shared
 * constant or inline text, so no state passes between facts.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Codeplex.Data;
using Microsoft.CSharp.RuntimeBinder;
using Xunit;

namespace Tests.Libraries
{
    public class DynamicJsonTests
    {
        public enum Kind { Text, Number }

        public class Identity
        {
            public string UserId { get; set; }
        }

        /// <summary>
        /// Hides the base UserId with a DataMember-named property that forwards to the base
        /// storage, so a value written through either view is read by both; the deserialize fact
        /// checks this through a cast to Identity.
        /// </summary>
        public class IdentityWire : Identity
        {
            [DataMember(Name = "user_id")]
            public new string UserId { get { return base.UserId; } set { base.UserId = value; } }

            [DataMember(Name = "kind")]
            public Kind Kind { get; set; }

            /// <summary>
            /// Count and Tags carry no DataMember attribute, and the deserialize fact feeds them
            /// under keys spelled exactly like the property names.
            /// </summary>
            public int Count { get; set; }

            public IList<string> Tags { get; set; }
        }

        /// <summary>
        /// Holds one of each JSON value kind: string, integer, fractional number, boolean, null,
        /// nested object and array; "kind" holds an enum member name as text.
        /// </summary>
        private const string JSON = "{\"name\":\"Account\",\"count\":3,\"rate\":1.5,\"custom\":true,\"none\":null,\"kind\":\"Number\",\"sobject\":{\"label\":\"Acc\"},\"tags\":[\"a\",\"b\"]}";

        [Fact]
        public void ParseGivesDynamicAccessWithDecimalNumbers()
        {
            var json = DynamicJson.Parse(JSON);
            Assert.Equal("Account", (string)json.name);
            // Numbers come back as decimal, so 1.5 compares to 1.5m exactly rather than through
            // double.
            Assert.IsType<decimal>(json.rate);
            Assert.Equal(1.5m, (decimal)json.rate);
            Assert.True((bool)json.custom);
            Assert.Null(json.none);
            Assert.Equal("Acc", (string)json.sobject.label);

            // Casting the dynamic result to DynamicJson opens the typed Get API: Get<int> and
            // Get<int?> both convert the stored 3, and Get<Kind> maps the text "Number" onto the
            // enum member.
            var fromStream = (DynamicJson)DynamicJson.Parse(new MemoryStream(Encoding.UTF8.GetBytes(JSON)), Encoding.UTF8);
            Assert.Equal("Account", fromStream.Get<string>("name"));
            Assert.Equal(3, fromStream.Get<int>("count"));
            Assert.Equal(3, fromStream.Get<int?>("count"));
            Assert.Equal(Kind.Number, fromStream.Get<Kind>("kind"));
            Assert.Equal("Acc", fromStream.Get<DynamicJson>("sobject").Get<string>("label"));
        }

        [Fact]
        public void MissingMemberGivesDefaultOrFailsBinding()
        {
            dynamic json = DynamicJson.Parse(JSON);
            DynamicJson typed = json;
            var calls = 0;

            // An absent key is not defined; Get with no fallback yields the type's default, so a
            // missing string reads as null, while Get with a value returns that value.
            Assert.False(typed.IsDefined("missing"));
            Assert.Null(typed.Get<string>("missing"));
            Assert.Equal(7, typed.Get("missing", 7));
            // The factory runs only when the key is absent: "none" exists holding null, so its int
            // reads as 0 with no call, while "missing" runs the factory once, giving ++calls + 8 =
            // 1 + 8 = 9 and leaving calls at 1.
            Assert.Equal(0, typed.Get<int>("none", () => ++calls));
            Assert.Equal(9, typed.Get<int>("missing", () => ++calls + 8));
            Assert.Equal(1, calls);
            // Calling a member like a method supplies a fallback: an absent member returns the
            // argument, and a present one ignores it; reading an absent member as a plain property
            // raises RuntimeBinderException instead.
            Assert.Equal("fallback", (string)json.missing("fallback"));
            Assert.Equal("Account", (string)json.name(null));
            Assert.Throws<RuntimeBinderException>(() => (object)json.missing);
        }

        [Fact]
        public void ArraysAnswerLengthIndexesAndConversions()
        {
            var json = (DynamicJson)DynamicJson.Parse("[{\"name\":\"a\"},{\"name\":\"b\"}]");
            Assert.True(json.IsArray);
            // An array answers "Length" as a member and through DynamicJson.LENGTH, and it takes
            // indexes as an int or as the numeric string; its member names are the indexes as
            // strings.
            Assert.Equal(2, json.Get<int>("Length"));
            Assert.Equal(2, DynamicJson.LENGTH.Get(json));
            Assert.Equal("b", json.Get<DynamicJson>(1).Get<string>("name"));
            Assert.Equal("a", json.Get<DynamicJson>("0").Get<string>("name"));
            Assert.Equal(new[] { "0", "1" }, json.GetDynamicMemberNames());
            Assert.Equal(new[] { "a", "b" }, json.Cast<dynamic>().Select(x => (string)x.name));

            var holder = (DynamicJson)DynamicJson.Parse("{\"fields\":[{\"name\":\"a\"}]}");
            // A nested JSON array converts to DynamicJson[] or to IList<object>, and its object
            // elements stay DynamicJson either way.
            Assert.Equal("a", holder.Get<DynamicJson[]>("fields")[0].Get<string>("name"));
            Assert.Equal("a", holder.Get<IList<object>>("fields").Cast<DynamicJson>().Single().Get<string>("name"));

            dynamic tags = DynamicJson.Parse(JSON).tags;
            // An array of strings converts explicitly to string[] and implicitly to List<object>,
            // and still answers Length through dynamic access.
            Assert.Equal(new[] { "a", "b" }, (string[])tags);
            List<object> list = tags;
            Assert.Equal(new object[] { "a", "b" }, list);
            Assert.Equal(2, (int)tags.Length);
        }

        [Fact]
        public void SetDeleteAndSerializeRoundTrip()
        {
            dynamic json = DynamicJson.Parse(JSON);
            json.name = "Contact";
            // An assigned anonymous object or list is stored so that it serializes as nested JSON;
            // the checks on the copy show the anonymous type's array and the list's parsed element
            // surviving the round trip.
            json.sobject = new { label = "Con", fields = new object[] { 1, "x" } };
            json.tags = new List<object> { DynamicJson.Parse("{\"a\":1}") };
            DynamicJson typed = json;
            typed.Set("label", "L");
            // Delete reports whether the key was present, so a second delete of the same key
            // returns false.
            Assert.True(typed.Delete("none"));
            Assert.False(typed.Delete("none"));

            var copy = (DynamicJson)DynamicJson.Parse(DynamicJson.Serialize(typed));
            Assert.Equal(typed.ToString(), copy.ToString());
            Assert.Equal("Contact", copy.Get<string>("name"));
            Assert.Equal("L", copy.Get<string>("label"));
            Assert.False(copy.IsDefined("none"));
            Assert.Equal("x", copy.Get<DynamicJson>("sobject").Get<DynamicJson>("fields").Get<string>(1));
            Assert.Equal(1, copy.Get<DynamicJson>("tags").Get<DynamicJson>(0).Get<int>("a"));

            const string TEXT = "{\"a b\":null,\"c\":[1,2.5,\"x\",true]}";
            // Serializing an unedited parse reproduces its text exactly, including a key with a
            // space, null and the mixed array, so member order and number format survive.
            Assert.Equal(TEXT, DynamicJson.Parse(TEXT).ToString());

            // A Set on the clone leaves the source's top-level value unchanged.
            var clone = copy.Clone();
            clone.Set("name", "Other");
            Assert.Equal("Contact", copy.Get<string>("name"));
        }

        [Fact]
        public void DeserializeMapsDataMemberNames()
        {
            var json = (DynamicJson)DynamicJson.Parse("{\"user_id\":\"005\",\"kind\":\"Text\",\"Count\":2,\"Tags\":[\"t\"],\"extra\":1}");
            // Deserialize matches keys to DataMember names where given and to property names
            // otherwise; the "extra" key, with no matching property, is ignored without failing.
            var wire = json.Deserialize<IdentityWire>();
            Assert.Equal("005", wire.UserId);
            Assert.Equal("005", ((Identity)wire).UserId);
            Assert.Equal(Kind.Text, wire.Kind);
            Assert.Equal(2, wire.Count);
            Assert.Equal(new[] { "t" }, wire.Tags);

            // Serializing the typed object writes the DataMember name, so the id comes back under
            // "user_id".
            var back = (DynamicJson)DynamicJson.Parse(DynamicJson.Serialize(wire));
            Assert.Equal("005", back.Get<string>("user_id"));
        }
    }
}
