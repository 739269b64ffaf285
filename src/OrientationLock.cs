/*
 * Lists screen orientation lock choices as a plain enum.
 */
namespace Housing
{
    public enum OrientationLock
    {
        /// <summary>
        /// Value zero, so unset fields read as Unspecified.
        /// </summary>
        Unspecified,
        Portrait,
        Landscape,
        ForwardLandscape,
        ReverseLandscape
    }

}
