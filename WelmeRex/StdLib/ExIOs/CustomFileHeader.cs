using System;
using System.IO;

namespace WelmeRex.StdLib.ExIOs
{
    /// <summary>
    /// File header: system name, custom name and version, written in that order. Subclasses give
    /// the values they expect; ReadHeader compares the stream's values with them.
    /// </summary>
    public abstract class CustomFileHeader
    {
        public enum ReadHeaderResult
        {
            Success,
            Failure,
            NotAgreementSystem,
            NotAgreementCustom,
            NotAgreementVer,
        }

        protected ReadHeaderResult result = ReadHeaderResult.Failure;

        public abstract string SystemName { get; }

        public abstract string CustomName { get; }

        public abstract int VerID { get; }

        /// <summary>
        /// The version found in the stream by the last ReadHeader.
        /// </summary>
        public int ReadedVerID { get; protected set; }

        public void WriteHeader(BinaryWriter w)
        {
            w.Write(SystemName);
            w.Write(CustomName);
            w.Write(VerID);
        }

        /// <summary>
        /// Returns false only when the header cannot be read; GetResult then tells whether the
        /// header that was read belongs to this subclass.
        /// </summary>
        public bool ReadHeader(BinaryReader r)
        {
            result = ReadHeaderResult.Failure;
            string sys;
            string custom;
            try
            {
                sys = r.ReadString();
                custom = r.ReadString();
                ReadedVerID = r.ReadInt32();
            }
            catch (Exception)
            {
                return false;
            }

            if (sys != SystemName)
            {
                result = ReadHeaderResult.NotAgreementSystem;
            }
            else if (custom != CustomName)
            {
                result = ReadHeaderResult.NotAgreementCustom;
            }
            else if (ReadedVerID != VerID)
            {
                result = ReadHeaderResult.NotAgreementVer;
            }
            else
            {
                result = ReadHeaderResult.Success;
            }
            return true;
        }

        public ReadHeaderResult GetResult()
        {
            return result;
        }

        public static string GetErrorString(ReadHeaderResult r)
        {
            switch (r)
            {
                case ReadHeaderResult.Success:
                    return "正常に読み込みました";
                case ReadHeaderResult.NotAgreementSystem:
                    return "このアプリケーションのファイルではありません";
                case ReadHeaderResult.NotAgreementCustom:
                    return "ファイルの種類が違います";
                case ReadHeaderResult.NotAgreementVer:
                    return "対応していないバージョンのファイルです";
                default:
                    return "ファイルを読み込めません";
            }
        }
    }
}
