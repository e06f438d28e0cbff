/*
 * Builds a one-line request for the replicator from a command and optional arguments through the
 * two BuildQuery factories; ToString gives the command alone when the arguments are empty.
 */
using System;
using System.Net;

namespace NetworkLayer.Comm
{
    /// <summary>
    /// Requête au réplicateur : une commande et ses arguments, envoyés sur une ligne.
    /// </summary>
    public class VNWPacket
    {
        public readonly string Command;
        public readonly string Args;

        private VNWPacket(string Command, string Args)
        {
            this.Command = Command;
            this.Args = Args;
        }

        public static VNWPacket BuildQuery(string Command)
        {
            return new VNWPacket(Command, "");
        }

        public static VNWPacket BuildQuery(string Command, string Args)
        {
            // A null Args becomes "", so ToString then returns the command alone rather than
            // appending a space.
            return new VNWPacket(Command, Args ?? "");
        }

        public override string ToString()
        {
            return Args == "" ? Command : Command + " " + Args;
        }
    }
}
