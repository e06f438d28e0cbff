using System;
using System.Globalization;
using LoadResources;

namespace logger
{
    /// <summary>
    /// Erreur de l'application désignée par un code numérique. Les textes des codes ne sont pas
    /// dans le dépôt : le message montre le code (en décimal et en hexadécimal) et ses arguments.
    /// </summary>
    [Serializable]
    public class UEG_Exception : Exception
    {
        public readonly int Code;
        public readonly object[] Args;

        public UEG_Exception(int code, params object[] args)
            : base(MessageErreur(code, args))
        {
            Code = code;
            Args = args ?? new object[0];
        }

        public UEG_Exception(Exception inner, int code, params object[] args)
            : base(MessageErreur(code, args), inner)
        {
            Code = code;
            Args = args ?? new object[0];
        }

        /// <summary>Message d'un code : "Erreur n° 33554581 (0x2000095)" suivi des arguments.</summary>
        public static string MessageErreur(int code, params object[] args)
        {
            string s = LoadPack.StringFormat("Erreur n° {0} (0x{1:X})", code.ToString(CultureInfo.InvariantCulture), code);
            if (args != null && args.Length > 0)
                s += " : " + string.Join(" ", Array.ConvertAll(args, a => Convert.ToString(a, LoadPack.CurrentCulture)));
            return s;
        }
    }
}

namespace logger
{
    /// <summary>Message d'erreur désigné par un code, sans exception (montré à l'utilisateur).</summary>
    public class UEG_Error
    {
        public readonly int Code;
        public readonly object[] Args;

        public UEG_Error(int code, params object[] args)
        {
            Code = code;
            Args = args ?? new object[0];
        }

        public string Message
        {
            get { return UEG_Exception.MessageErreur(Code, Args); }
        }

        public override string ToString()
        {
            return Message;
        }

        public static implicit operator string(UEG_Error e)
        {
            return e == null ? null : e.Message;
        }
    }
}
