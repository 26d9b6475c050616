/*
 * Sets stage 34's base values, then each frame runs base.Update() and passes each raised wave's
 * lineup to Monster. Waves 0 to 3 scale HP by 0.5, 0.8, 1 and 1.2 with attack at base. Wave 4 has
 * two MonsterTime rounds that double HP and attack.
 */
using UnityEngine;

/// <summary>
/// Stage 34: monster base at 35000 HP and 1500 attack. The final wave comes in two rounds.
/// </summary>
public class Scene_34 : SceneRoot
{
    protected override void Start()
    {

        HPRoot = 35000;
        AttackRoot = 1500;
        MonLV = 34;
        base.Start();
        isMonsterTimes = true;
    }
    protected override void Update()
    {
        base.Update();
        if (isMonsters[0])
        {
            Monster(0, "Mon6", (int)(Mon6HP * 0.5f), Mon6Attack, "Mon8", (int)(Mon8HP * 0.5f), Mon8Attack, "Mon3", (int)(Mon3HP * 0.5f), Mon3Attack, "Monster");
        }
        if (isMonsters[1])
        {
            Monster(1, "Mon5", (int)(Mon5HP * 0.8f), Mon5Attack, "Mon4", (int)(Mon4HP * 0.8f), Mon4Attack, "Mon6", (int)(Mon6HP * 0.8f), Mon6Attack, "Monster");
        }
        if (isMonsters[2])
        {
            Monster(2, "Mon6", Mon6HP, Mon6Attack, "Mon7", Mon7HP, Mon7Attack, "Mon4", Mon4HP, Mon4Attack, "Monster");
        }
        if (isMonsters[3])
        {
            Monster(3, "Mon4", (int)(Mon4HP * 1.2f), Mon4Attack, "Mon5", (int)(Mon5HP * 1.2f), Mon5Attack, "Mon8", (int)(Mon8HP * 1.2f), Mon8Attack, "Monster");
        }
        if (isMonsters[4] && MonsterTime == 0)
        {
            // Doubling uses integer multiplication, so these values are exact, with no truncation.
            Monster(4, "Mon8", Mon8HP * 2, Mon8Attack * 2, "Mon7", Mon7HP * 2, Mon7Attack * 2, "Mon4", Mon4HP * 2, Mon4Attack * 2, "Monster");
        }
        if (isMonsters[4] && MonsterTime == 1)
        {
            Monster(4, "Mon8", Mon8HP * 2, Mon8Attack * 2, "Mon6", Mon6HP * 2, Mon6Attack * 2, "Mon5", Mon5HP * 2, Mon5Attack * 2, "Monster");
            // Only this second round clears isMonsterTimes.
            isMonsterTimes = false;
        }
    }
}
