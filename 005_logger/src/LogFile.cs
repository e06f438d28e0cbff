/*
 * Represents one log file whose name combines a nine-digit counter and a yyyyMMdd date. The
 * constructor builds the path, and Init either opens a missing file for appending or scans an
 * existing one for a lock marker and the latest signature. CreateFromFilename turns such a path
 * back into an object, re-running that scan. Lock appends a marker naming the next date,
 * optionally appends an RSA signature over a SHA1 hash of the whole file, then closes the writer.
 * IsOkayFor tells whether the file can still take entries for a given date.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace logger
{
    internal class LogFile
    {
        const string _DateFormat = "yyyyMMdd";
        /// <summary>
        /// A line starting with this marks the file as finished; Init sets _IsLocked when it meets
        /// one.
        /// </summary>
        const string _LockTag = "* LOCK NEXT FILE : ";
        const string _SignReportTag = "* LAST SIGN : ";

        public readonly Int32 NUR;
        public readonly Int32 Cpt;
        public readonly String DateTag;
        public readonly String Filename;

        private Boolean _IsLocked;
        /// <summary>
        /// Null for a new file or when no signature line was found; otherwise the value from the
        /// last matching line in the file.
        /// </summary>
        private Byte[] _LastSign;
        internal Byte[] LastSign { get { return _LastSign; } }
        private StreamWriter _LogStream;
        public StreamWriter LogStream
        {
            get
            {
                return _LogStream;
            }
        }

        internal LogFile(String logPath, Int32 NUR, DateTime date, Int32 cpt)
            : base()
        {
            this.NUR = NUR;
            this.DateTag = date.ToString(_DateFormat);
            this.Cpt = cpt;

            StringBuilder s = new StringBuilder();
            s.Append(logPath);
            s.Append(Path.DirectorySeparatorChar);
            // The counter is zero-padded to nine digits, so cpt 42 gives "000000042" followed by a
            // dash, the date and ".log".
            s.AppendFormat("{0:D9}-{1}", Cpt, date.ToString(_DateFormat));
            s.Append(".log");
            this.Filename = s.ToString();

            Init();
        }

        internal static LogFile CreateFromFilename(Int32 NUR, string filename)
        {
            if (filename.EndsWith(".log"))
            {
                // A well-formed name splits into counter, date and "log"; extra dots or dashes
                // shift the parts so parsing fails and null is returned.
                String[] filenameparts = Path.GetFileName(filename).Split(new char[] { '.', '-' });
                if (filenameparts.Length > 1)
                {
                    int cpt = 0;

                    DateTime date;
                    if (Int32.TryParse(filenameparts[0], out cpt) &&
                        DateTime.TryParseExact(filenameparts[1], _DateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date))
                    {
                        return new LogFile(Path.GetDirectoryName(filename), NUR, date, cpt);
                    }
                }
            }

            return null;
        }

        internal void Close()
        {
            if (this._LogStream != null)
            {
                try
                {
                    _LogStream.Close();
                }
                catch (Exception) { }
                // Close errors are swallowed, and the field is cleared anyway so OpenForWrite can
                // reopen the file later.
                _LogStream = null;
            }
        }

        private void Init()
        {
            _IsLocked = false;

            // An existing file is only scanned here and stays closed; a writer is opened later by
            // OpenForWrite or Lock.
            if (!File.Exists(Filename))
            {
                OpenForWrite();
            }
            else
            {
                // The tab-delimited level name is a cheap filter, so only likely AUDIT lines pay
                // for a full parse.
                String auditTag = '\t' + LogLevel.AUDIT.ToString() + '\t';
                using (StreamReader reader = new StreamReader(
                    File.Open(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), 
                    Encoding.UTF8))
                {
                    // Every line is read and later matches overwrite _LastSign, so the last
                    // signature in the file wins.
                    while (!reader.EndOfStream)
                    {
                        String line = reader.ReadLine();
                        if (line.StartsWith("* "))
                        {
                            if (line.StartsWith(_LockTag))
                            {
                                _IsLocked = true;
                            }
                            else if (line.StartsWith(_SignReportTag))
                            {
                                try
                                {
                                    // Malformed base64 is ignored and the previous signature is
                                    // kept.
                                    _LastSign = Convert.FromBase64String(line.Substring(_SignReportTag.Length));
                                }
                                catch { }
                            }
                        }
                        else if (line.Contains(auditTag))
                        {
                            try
                            {
                                ULogParsedLine log = new ULogParsedLine(line, 0, null);
                                if (log != null && log.Level == LogLevel.AUDIT)
                                {
                                    _LastSign = log.Signature;
                                }
                            }
                            catch { }
                        }
                    }
                }
            }
        }

        internal void OpenForWrite()
        {
            if (_LogStream == null)
            {
                // FileMode.Append creates the file if needed, and FileShare.Read lets the readers
                // in Init and Lock open it while this writer is held.
                _LogStream = new StreamWriter(
                        File.Open(Filename, FileMode.Append, FileAccess.Write, FileShare.Read),
                        Encoding.UTF8);
                // With AutoFlush off, written text stays buffered until Flush or Close.
                _LogStream.AutoFlush = false;
            }
        }

        internal void Lock(AsymmetricAlgorithm privateKey, DateTime dateNew)
        {
            if (_IsLocked) return;

            if (_LogStream == null)
            {
                OpenForWrite();
            }

            _LogStream.Write(_LockTag);
            _LogStream.WriteLine(dateNew.ToString(_DateFormat));
            // The flush must come before re-reading the file, or the buffered lock line would be
            // missing from the hash.
            _LogStream.Flush();

            if (privateKey != null)
            {
                SHA1Managed sha = new SHA1Managed();
                using (StreamReader reader = new StreamReader(
                    File.Open(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite),
                    Encoding.UTF8))
                {
                    // Each line is re-emitted through the hash into a null stream; disposing the
                    // writer completes the hash, so sha.Hash is only read after these blocks.
                    using (CryptoStream nul = new CryptoStream(Stream.Null, sha, CryptoStreamMode.Write))
                    {
                        using (StreamWriter writer = new StreamWriter(nul))
                        {
                            while (!reader.EndOfStream)
                            {
                                writer.WriteLine(reader.ReadLine());
                            }
                        }
                    }
                }
                {
                    RSAPKCS1SignatureFormatter rsaFormatter = new RSAPKCS1SignatureFormatter(privateKey);
                    rsaFormatter.SetHashAlgorithm("SHA1");
                    // The signature covers everything up to and including the lock line, but not
                    // the "* SIGN : " line written after it.
                    byte[] key = rsaFormatter.CreateSignature(sha.Hash);
                    _LogStream.Write("* SIGN : ");
                    _LogStream.Write(Convert.ToBase64String(key));
                    _LogStream.WriteLine();
                }
            }
            _LogStream.Close();
            _LogStream = null;
        }

        public Boolean IsOkayFor(DateTime date)
        { 
            // A date qualifies only when it formats to the same yyyyMMdd text as DateTag and no
            // lock marker was found when the file was loaded.
            return !_IsLocked && (date.ToString(_DateFormat) == this.DateTag); 
        }

    }

}
