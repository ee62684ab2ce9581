namespace meldefen.Regiments.InstancedDrawers
{
    /// <summary>
    /// What a unit part renderer may draw: at which quality levels, in the normal and in the shadow pass.
    /// </summary>
    [System.Serializable]
    public struct UnitDrawPermissions
    {
        public eUPRLODFlags lodFlags;
        public bool drawNormal;
        public bool drawShadows;

        public UnitDrawPermissions(eUPRLODFlags lodFlags, bool drawNormal, bool drawShadows)
        {
            this.lodFlags = lodFlags;
            this.drawNormal = drawNormal;
            this.drawShadows = drawShadows;
        }

        public bool Allows(eUPRLODFlags drawnLODs) => drawNormal && (lodFlags & drawnLODs) != 0;
    }
}
