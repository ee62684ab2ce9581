using System;

namespace meldefen.Regiments.InstancedDrawers
{
    /// <summary>
    /// Quality levels a unit part renderer may be drawn at (N_ = normal pass).
    /// </summary>
    [Flags]
    public enum eUPRLODFlags
    {
        NONE = 0,
        N_HIGHQ = 1 << 0,
        N_MEDQ = 1 << 1,
        N_LOWQ = 1 << 2,
        N_ALL = N_HIGHQ | N_MEDQ | N_LOWQ
    }
}
