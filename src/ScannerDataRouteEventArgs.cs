/*
 * Carries one scanned data string, fixed at construction, plus a Handled flag that any handler may
 * set.
 */
using System;

namespace ICRSystem
{
    public sealed class ScannerDataRouteEventArgs : EventArgs
    {
        public ScannerDataRouteEventArgs(string data)
        {
            Data = data;
        }

        public string Data { get; }
        public bool Handled { get; set; }
    }
}
