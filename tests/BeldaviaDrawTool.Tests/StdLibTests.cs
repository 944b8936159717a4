/*
 * Tests the file-header checks of AdtFileHeader, the null-aware string layout of NullSerialize,
 * the key ordering of TDicLinkedList, and that AdtModel.FileSave leaves the old file untouched
 * when writing fails.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelmeRex.Beldavia.BeldaviaCommons;
using WelmeRex.Beldavia.BeldaviaDrawTool;
using WelmeRex.StdLib.ExCollections;
using WelmeRex.StdLib.ExIOs;
using Xunit;

namespace BeldaviaDrawTool.Tests
{
    public class StdLibTests
    {
        // Same system name as AdtFileHeader, with another custom name or version.
        class OtherHeader : CustomFileHeader
        {
            public string Custom = "Generic";
            /// <summary>
            /// These defaults have to match AdtFileHeader's custom name and version: changing only
            /// Ver gives NotAgreementVer, and changing only Custom gives NotAgreementCustom.
            /// </summary>
            public int Ver = 2;
            public override string SystemName { get { return "BeldaviaDrawTool"; } }
            public override string CustomName { get { return Custom; } }
            public override int VerID { get { return Ver; } }
        }

        static AdtFileHeader ReadAdt(CustomFileHeader written, out bool ok)
        {
            var ms = new MemoryStream();
            written.WriteHeader(new BinaryWriter(ms));
            // The stream is rewound so the read starts at the header just written.
            ms.Position = 0;
            var hdr = new AdtFileHeader();
            ok = hdr.ReadHeader(new BinaryReader(ms));
            return hdr;
        }

        [Fact]
        public void AdtFileHeader_RoundTripsAndReportsEachMismatch()
        {
            bool ok;
            var hdr = ReadAdt(new AdtFileHeader(), out ok);
            Assert.True(ok);
            Assert.Equal(CustomFileHeader.ReadHeaderResult.Success, hdr.GetResult());
            Assert.Equal(2, hdr.ReadedVerID);

            hdr = ReadAdt(new OtherHeader { Ver = 1 }, out ok);
            // A version mismatch still makes ReadHeader return true; the mismatch shows only in
            // GetResult, and ReadedVerID gives the version found, here 1.
            Assert.True(ok);
            Assert.Equal(CustomFileHeader.ReadHeaderResult.NotAgreementVer, hdr.GetResult());
            Assert.Equal(1, hdr.ReadedVerID);

            hdr = ReadAdt(new OtherHeader { Custom = "Other" }, out ok);
            Assert.Equal(CustomFileHeader.ReadHeaderResult.NotAgreementCustom, hdr.GetResult());

            hdr = ReadAdt(new ShapeEditorFileHeader(), out ok);
            Assert.Equal(CustomFileHeader.ReadHeaderResult.NotAgreementSystem, hdr.GetResult());

            var results = new[] { hdr.GetResult(), CustomFileHeader.ReadHeaderResult.NotAgreementCustom,
                CustomFileHeader.ReadHeaderResult.NotAgreementVer, CustomFileHeader.ReadHeaderResult.Failure };
            // Each of the four results has its own error text.
            Assert.Equal(4, results.Select(CustomFileHeader.GetErrorString).Distinct().Count());

            var empty = new AdtFileHeader();
            // A three-byte stream is too short for a header, so the read returns false and
            // GetResult reports Failure.
            Assert.False(empty.ReadHeader(new BinaryReader(new MemoryStream(new byte[3]))));
            Assert.Equal(CustomFileHeader.ReadHeaderResult.Failure, empty.GetResult());
        }

        [Fact]
        public void NullSerialize_RoundTripsNullAndText()
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            NullSerialize.Write(w, null);
            NullSerialize.Write(w, "図形");
            // An empty string stays distinct from null: its flag is true, and a zero-length string
            // follows it.
            NullSerialize.Write(w, "");
            ms.Position = 0;
            var r = new BinaryReader(ms);
            Assert.Null(NullSerialize.ReadString(r));
            Assert.Equal("図形", NullSerialize.ReadString(r));
            Assert.Equal("", NullSerialize.ReadString(r));
            // The three reads consume the whole stream.
            Assert.Equal(ms.Length, ms.Position);
        }

        [Fact]
        public void TDicLinkedList_KeepsOrder()
        {
            var l = new TDicLinkedList<string, string>(TDicLinkedList<string, string>.StrEquals);
            foreach (var k in new[] { "a", "b", "c", "d" }) l.Add(k, k + "0");

            l.Replace("b", "b1");
            // Replacing c with the new key x keeps its position in the sequence and removes c from
            // the dictionary.
            l.Replace("c", "x", "x1");
            Assert.Equal(new[] { "a", "b", "x", "d" }, l.SequenceKey());
            Assert.Equal(new[] { "a0", "b1", "x1", "d0" }, l.Seq);
            Assert.False(l.Dic.ContainsKey("c"));
            Assert.Equal("x1", l.Dic["x"]);

            var saved = l.SequenceKey();
            Assert.Equal("a0", l.Remove("a"));
            l.ToBack("b");   // bring to front: drawn last
            l.ToFront("d");  // send to back: drawn first
            Assert.Equal(new[] { "d0", "x1", "b1" }, l.Seq);

            l.Add("a", "a0");
            // a was re-added at the end; SetSequence with the saved keys puts it back in first
            // place.
            l.SetSequence(saved);
            Assert.Equal(new[] { "a0", "b1", "x1", "d0" }, l.Seq);
            var drawn = new List<string>();
            // ForEach visits values in Seq order.
            l.ForEach(drawn.Add);
            Assert.Equal(l.Seq, drawn);
        }

        [Fact]
        public void FileSave_FailingWriteLeavesOldFile()
        {
            // A fresh random folder keeps the check that no other file appears in the folder free
            // of leftovers.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                string path = Path.Combine(dir, "doc.adt");
                var old = new byte[] { 1, 2, 3 };
                File.WriteAllBytes(path, old);

                // Without FileNew the page size is unset, so the write throws after the header.
                var model = new AdtModel();
                model.CreateShapeList();
                model.FileName = path;
                // FileSave returns something non-null when the write fails.
                Assert.NotNull(model.FileSave());

                Assert.Equal(old, File.ReadAllBytes(path));
                // The old bytes are untouched and no other file is left in the folder.
                Assert.Equal(new[] { path }, Directory.GetFiles(dir));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
