/*
 * Holds a plain record of public fields; each string starts empty rather than null, and Ordre
 * starts at zero.
 */
using System;

namespace TelleLio.Gencod
{
    public class TypeGencod
    {
        public Int32 Ordre                  = 0;
        public string RefGencod             = "";
        public string Gencod                = "";
        public string LibTaille             = "";
        public string No_LibTaille          = "";
        public string No_Code               = "";
    }
}
