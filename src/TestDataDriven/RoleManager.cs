/*
 * Initialize fills roles from the serialized roleData array and gives each entry its own attack
 * speed factor stat, starting at 1.
 */
using System;
using System.Collections.Generic;

namespace TestDataDriven
{
    public class RoleManager : BaseManager<RoleManager>
    {
        [Serializable]
        public class Datum
        {
            public string name;

            public float health = 100f;

            public float damage = 10f;

            public float attackInterval = 1f;

            public float baseAtkSpd = 1f;

            /// <summary>
            /// Factor on the attack speed, 1 until skills add modifiers.
            /// </summary>
            public ModifiableStat atkSpdGlobalFactor { get; set; }

            /// <summary>
            /// Reading this before Initialize has run throws, because atkSpdGlobalFactor is an
            /// unset property until then.
            /// </summary>
            public float atkSpd { get { return baseAtkSpd * atkSpdGlobalFactor.value; } }
        }

        public Datum[] roleData;

        public Dictionary<string, Datum> roles;

        protected override void Initialize()
        {
            base.Initialize();

            roles = new Dictionary<string, Datum>();
            foreach (var datum in roleData)
            {
                datum.atkSpdGlobalFactor = new ModifiableStat(1f);
                // Dictionary.Add throws on a duplicate key, so every role name must be unique.
                roles.Add(datum.name, datum);
            }
        }
    }
}
