// Stand-in for the licence check of the timer (auto) run. The real check is not here, so this
// one always refuses: no key, setting or date lets it pass.
namespace GIS4Mobile.Licence
{
    internal static class AutoLicence
    {
        internal static bool IsLicensed()
        {
            return false;
        }
    }
}
