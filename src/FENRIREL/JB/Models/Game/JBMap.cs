/*
 * Holds a map as a base object that adds only an integer price to its identity, name and
 * description.
 */
using UnityEngine;
using FENRIREL.JB.Models.Base;

namespace FENRIREL.JB.Models.Game
{
    public class JBMap : JBObject
    {
        public JBMap(string id, string name, string description, int mapPrice) : base(id, name, description)
        {
            this.MapPrice = mapPrice;
        }

        /// <summary>
        /// Price of this map
        /// </summary>
        public int MapPrice {get; private set;}
    }
}
