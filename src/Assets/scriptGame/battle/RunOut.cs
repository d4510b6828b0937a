using UnityEngine;

namespace Assets.scriptGame.battle
{
    /// <summary>
    /// A captured piece leaves the board: it is switched off, not destroyed, so
    /// SetUnitToDefaulPosition.SetActiviti can bring it back in the next game.
    /// </summary>
    public class RunOut
    {
        public static void toPoint(string point, GameObject unit)
        {
            if (unit)
                unit.SetActive(false);
        }
    }
}
