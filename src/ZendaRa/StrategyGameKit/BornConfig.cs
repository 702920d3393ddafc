/*
 * Holds the spawn position that GenerateOneUnit uses in place of its random spawn rows.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class BornConfig
    {
        public Vector3 BornPosition;

        public BornConfig(Vector3 BornPosition)
        {
            this.BornPosition = BornPosition;
        }
    }
}
