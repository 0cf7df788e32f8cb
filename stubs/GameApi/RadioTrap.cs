// Stand-in for the game's radio trap (Sons.Gameplay.Traps.RadioTrap): the game plays its
// own alarm when the trap triggers, and the trap is reset. The stand-in logs both as
// [Game] lines; the host example calls them.
using System.Runtime.CompilerServices;
using RedLoader;
using UnityEngine;

namespace Sons.Gameplay.Traps
{
    public class RadioTrap : MonoBehaviour
    {
        // not inlined, so that a patch on it is always reached
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TriggerTrapAudio()
        {
            RLog.Write("", $"[Game] radio trap {gameObject.GetInstanceID()}: the game's own alarm plays");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnReset()
        {
            RLog.Write("", $"[Game] radio trap {gameObject.GetInstanceID()} reset");
        }
    }
}
