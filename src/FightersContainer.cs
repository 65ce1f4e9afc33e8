/*
 * Publishes its Inspector-assigned fighter and UI references through static runtime, which is null
 * until this component's Awake runs.
 */
using UnityEngine;

public class FightersContainer : MonoBehaviour
{
    public static FightersContainer runtime;
    public GamePlayFighters fastFight;
    public GamePlayFighters enemy_vs_enemy;
    public GamePlayFighters gamePlay;
    public GamePlayUI fastFight_ui;
    public GamePlayUI enemy_vs_enemy_ui;

    private void Awake()
    {
        runtime = this;
    }
}
