using System;

namespace ICRSystem
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
        }
    }
}
