/*
 * Configures stage 30, then each frame after base.Update() sends the lineup for each raised flag
 * in isMonsters to Monster. HP scales by wave at 0.5, 0.8, 1 and 1.2 while attack stays at base.
 * Wave 4 opens with a MonsterTime 0 round tagged "Boss", and its MonsterTime 1 round runs only
 * while isWin is false and clears isMonsterTimes.
 */
using UnityEngine;

/// <summary>
/// Stage 30: monster base at 18000 HP and 1500 attack. The final wave opens with a Boss round.
/// </summary>
public class Scene_30 : SceneRoot
{
    protected override void Start()
    {

        HPRoot = 18000;
        AttackRoot = 1500;
        MonLV = 30;
        base.Start();
        isMonsterTimes = true;
    }
    protected override void Update()
    {
        base.Update();
        if (isMonsters[0])
        {
            // The (int) cast truncates the float product, so a Mon6HP of 1001 gives 500.5 and
            // becomes 500.
            Monster(0, "Mon6", (int)(Mon6HP * 0.5f), Mon6Attack, "Mon4", (int)(Mon4HP * 0.5f), Mon4Attack, "Mon4", (int)(Mon4HP * 0.5f), Mon4Attack, "Monster");
        }
        if (isMonsters[1])
        {
            Monster(1, "Mon7", (int)(Mon7HP * 0.8f), Mon7Attack, "Mon5", (int)(Mon5HP * 0.8f), Mon5Attack, "Mon3", (int)(Mon3HP * 0.8f), Mon3Attack, "Monster");
        }
        if (isMonsters[2])
        {
            Monster(2, "Mon4", Mon4HP, Mon4Attack, "Mon4", Mon4HP, Mon4Attack, "Mon4", Mon4HP, Mon4Attack, "Monster");
        }
        if (isMonsters[3])
        {
            Monster(3, "Mon6", (int)(Mon6HP * 1.2f), Mon6Attack, "Mon6", (int)(Mon6HP * 1.2f), Mon6Attack, "Mon4", (int)(Mon4HP * 1.2f), Mon4Attack, "Monster");
        }
        if (isMonsters[4] && MonsterTime == 0)
        {
            // The Boss slot uses plain integer products, Mon8HP times 6 and Mon8Attack times 3,
            // with no float step or rounding.
            Monster(4, "Mon3", Mon3HP, Mon3Attack, "Mon6", Mon6HP, Mon6Attack, "Mon8", Mon8HP * 6, Mon8Attack * 3, "Boss");
        }
        if (isMonsters[4] && MonsterTime == 1 && !isWin)
        {
            Monster(4, "Mon4", Mon4HP, Mon4Attack, "Mon7", Mon7HP, Mon7Attack, "Mon5", Mon5HP, Mon5Attack, "Monster");
            isMonsterTimes = false;
        }
    }
}
