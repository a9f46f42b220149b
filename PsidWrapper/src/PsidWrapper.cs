/*
 * Program entry point that ignores its arguments and calls Psid.Main.Psid.Start.
 */
namespace PsidWrapper
{
    class PsidWrapper
    {
        static void Main(string[] args)
        {
            Psid.Main.Psid.Start();
        }
    }
}
