/*
 * Keeps an actor's named stats and the stat effects applied to it. Other components change stats
 * by sending SendModifier or ApplyStatEffect actions, and the component announces itself to its
 * own object through ExposeAttributes once started. CoreUpdate ticks each stored effect so that
 * timed effects can take their modifiers off again.
 */
using Assets.Framework.Classes.Experiments;
using Framework;
using System.Collections.Generic;
using UnityEngine;

namespace Framework.StatSystem
{
    [AddComponentMenu("Scripts/Framework/Actor Components/Base/Attributes")]
    public class Attributes : CoreBehaviour
    {
        public Dictionary<StatType.Id, Statlike> stats;
        public List<StatEffect> statEffects;

        /// <summary>
        /// For an id missing from stats, this returns a new Stat with value 1 that is not stored,
        /// so modifiers added to it do not reach any kept stat.
        /// </summary>
        public Statlike GetStat(StatType.Id id)
        {
            if (!stats.ContainsKey(id))
            {
                return new Stat(1);
            }
            return stats[id];
        }

        public Statlike GetStat(StatType.Id id, float defaultValue)
        {
            if (!stats.ContainsKey(id))
            {
                return new Stat(defaultValue);
            }
            return stats[id];
        }

        /// <summary>
        /// Tries id, then fallbackId, then a fresh, unstored Stat holding defaultValue.
        /// </summary>
        public Statlike GetStat(StatType.Id id, StatType.Id fallbackId, float defaultValue)
        {
            if (!stats.ContainsKey(id))
            {
                if (!stats.ContainsKey(fallbackId))
                {
                    return new Stat(defaultValue);
                }
                return stats[fallbackId];
            }
            return stats[id];
        }

        protected override void CoreAwake()
        {
            stats = new Dictionary<StatType.Id, Statlike>();
            stats.Add(StatType.Example,     new Stat("Example", 5));
            stats.Add(StatType.WalkSpeed,   new Stat("Walk Speed", 1));
            stats.Add(StatType.JumpHeight,  new Stat("Jump Height", 1));
            stats.Add(StatType.MaxJumpCount,new Stat("Jump Count", 1));

            statEffects = new List<StatEffect>();

            AddActionHandler<SendModifier>(ApplyModifier);
            AddActionHandler<ApplyStatEffect>(AddStatEffect);
        }

        protected override void CoreStart()
        {
            SelfInteract(new ExposeAttributes(this));
        }

        protected override void CoreUpdate()
        {
            for (int i = 0; i < statEffects.Count; i += 1)
            {
                statEffects[i].Update();
            }
        }

        private void ApplyModifier(SendModifier action)
        {
            // The indexer throws KeyNotFoundException when the id is not among the stats created
            // in CoreAwake.
            stats[action.GetStatId()].AddModifier(action.GetModifier());
        }

        private void AddStatEffect(ApplyStatEffect action)
        {
            // The effect is kept in the list before Apply, so CoreUpdate advances its timer from
            // the next update on.
            statEffects.Add(action.GetStatEffect());
            action.GetStatEffect().Apply(this);
        }
    }
}
