/*
 * Merges single-unit anti-air platoon construction entries into larger entries. Test builds five
 * standard and five anti-air entries, the latter capped at one unit, and passes them to Merge.
 * Merge groups the single AA entries by parameter set and folds them, two or three at a time, into
 * one entry whose unit cap is the number folded. The merged entries are then put back into the
 * group's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using meldefen.Regiments.Zones;

namespace meldefen.Regiments
{
    public class TEST_PCDMerger : MonoBehaviour {
        public PlatoonParameters pltStd;
        public PlatoonParameters pltAA;

        void Divide() {
            int a = 10;
            int b = 0;

            a = a % b;

            Debug.Log( a );
        }

        void Test() {
            List<PlatoonConstructionData> pcds = new List<PlatoonConstructionData>();

            for ( int i = 0; i < 5; i++ ) {
                var pcd = new PlatoonConstructionData( pltStd, Vector3.zero );
                pcds.Add( pcd );
            }
            for ( int i = 0; i < 5; i++ ) {
                var pcd = new PlatoonConstructionData( pltAA, Vector3.zero );
                pcd.maxUnitCount.value = 1;
                pcds.Add( pcd );
            }

            PCDGroup<NodeZone> g = new PCDGroup<NodeZone>( null, pcds );

            Merge(g);
        }

        void Merge( PCDGroup<NodeZone> group ) {
            // Only AA entries with a set unit cap of exactly 1 qualify.
            var aaPlts = group.pcds.Where( pcd => pcd.pltParams.isAA && pcd.maxUnitCount.isSet && pcd.maxUnitCount.value == 1 ).ToList();

            // Entries are grouped by their parameter object, so only entries sharing the same
            // PlatoonParameters are merged together.
            var parcels = from pcd in aaPlts
                            group pcd by pcd.pltParams into ppGroup
                            select ppGroup;

            List<PlatoonConstructionData> toReAdd = new List<PlatoonConstructionData>();

            foreach ( var kvp in parcels ) {
                var distinctList = kvp.ToList();

                // The loop repeats while two or more singles remain. For example, 5 singles taking
                // 3 and then 2 leave caps of 3 and 2. Taking 2 and then 2 leaves 2, 2 and one
                // single 1.
                while (true) {
                    var distinctListSingles = distinctList.Where(p => p.maxUnitCount.isSet && p.maxUnitCount.value == 1).ToList();
                    if ( distinctListSingles.Count <= 1 ) break;

                    //Removed
                    var takes = distinctListSingles.Take( Mathf.Min( distinctListSingles.Count, UnityEngine.Random.value > 0.5f ? 2 : 3 ) ).ToList();
                    takes.ForEach( p => distinctList.Remove( p ) );
                    takes.ForEach( p => group.pcds.Remove( p ) );

                    //Added
                    var newPcd = takes.First();
                    newPcd.maxUnitCount.value = takes.Count;
                    distinctList.Add( newPcd );
                }

                // Merged entries were removed from group.pcds, so Except picks them out. A
                // leftover single was never removed and is not added twice.
                toReAdd.AddRange( distinctList.Except( group.pcds ) );
            }

            group.pcds.AddRange( toReAdd );
        }

    }
}
