/*
 * Sets stage 37's base values, then each frame runs base.Update() and passes the lineup for each
 * raised flag in isMonsters to Monster. Waves 0 to 3 scale HP by 0.5, 0.8, 1 and 1.2 with attack
 * at base. Wave 4 picks one of two rounds by MonsterTime.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Stage 37: monster base at 50000 HP and 2000 attack. The final wave has two rounds, with both stats at
/// 1.5.
/// </summary>
public class Scene_37 : SceneRoot
{
    protected override void Start()
    {

        HPRoot = 50000;
        AttackRoot = 2000;
        MonLV = 37;
        base.Start();
        isMonsterTimes = true;
    }
    protected override void Update()
    {
        base.Update();
        if (isMonsters[0])
        {
            Monster(0, "Mon7", (int)(Mon7HP * 0.5f), Mon7Attack, "Mon6", (int)(Mon6HP * 0.5f), Mon6Attack, "Mon5", (int)(Mon5HP * 0.5f), Mon5Attack, "Monster");
        }
        if (isMonsters[1])
        {
            Monster(1, "Mon6", (int)(Mon6HP * 0.8f), Mon6Attack, "Mon8", (int)(Mon8HP * 0.8f), Mon8Attack, "Mon9", (int)(Mon9HP * 0.8f), Mon9Attack, "Monster");
        }
        if (isMonsters[2])
        {
            Monster(2, "Mon7", Mon7HP, Mon7Attack, "Mon2", Mon2HP, Mon2Attack, "Mon8", Mon8HP, Mon8Attack, "Monster");
        }
        if (isMonsters[3])
        {
            Monster(3, "Mon4", (int)(Mon4HP * 1.2f), Mon4Attack, "Mon5", (int)(Mon5HP * 1.2f), Mon5Attack, "Mon7", (int)(Mon7HP * 1.2f), Mon7Attack, "Monster");
        }
        if (isMonsters[4] && MonsterTime == 0)
        {
            // Each stat is multiplied as a float and then truncated, so an attack of 101 gives
            // 151.5, stored as 151.
            Monster(4, "Mon3", (int)(Mon3HP * 1.5f), (int)(Mon3Attack * 1.5f), "Mon9", (int)(Mon9HP * 1.5f), (int)(Mon9Attack * 1.5f), "Mon8", (int)(Mon8HP * 1.5f), (int)(Mon8Attack * 1.5f), "Monster");
        }
        if (isMonsters[4] && MonsterTime == 1)
        {
            Monster(4, "Mon5", (int)(Mon5HP * 1.5f), (int)(Mon5Attack * 1.5f), "Mon4", (int)(Mon4HP * 1.5f), (int)(Mon4Attack * 1.5f), "Mon7", (int)(Mon7HP * 1.5f), (int)(Mon7Attack * 1.5f), "Monster");
            // Clearing isMonsterTimes happens only in round 1, after the round 0 lineup.
            isMonsterTimes = false;
        }
    }
}
