using meldefen.Regiments.Commanders;
using meldefen.Regiments.Platoons;

namespace meldefen.Regiments.Units
{
    /// <summary> A unit's death: the unit lost, the platoon that killed it and that platoon's commander. </summary>
    public class UnitDeathEventData
    {
        public UnitCore loss;
        public PlatoonCore killer;
        public Commander killingCmdr;

        public UnitDeathEventData(UnitCore loss, PlatoonCore killer, Commander killingCmdr)
        {
            this.loss = loss;
            this.killer = killer;
            this.killingCmdr = killingCmdr;
        }
    }
}
