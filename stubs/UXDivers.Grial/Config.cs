// Stand-in for the Grial UI kit's Config class.
namespace UXDivers.Grial
{
    /// <summary>Kit-wide settings; the app sets none.</summary>
    public static class Config
    {
    }
}
