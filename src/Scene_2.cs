/*
 * Sets stage two's difficulty and enemy lineups on top of SceneRoot. Start writes the stage's HP
 * base, attack base and level, then runs the base setup. Update does the base per-frame work
 * first, then calls Monster for each of the five slots whose isMonsters flag is set. Each call
 * passes the slot's start ID, three name/HP/attack triples and a tag string. Only slot 4 scales
 * its stats, by 1.5 with truncation to int.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

//ステージ２
public class Scene_2 : SceneRoot
{
    protected override void Start()
    {

        // These are assigned before base.Start() runs, so anything the base setup reads from
        // HPRoot, AttackRoot or MonLV sees this stage's values rather than the inherited ones.
        HPRoot = 200;
        AttackRoot = 300;
        MonLV = 2;

        base.Start();
    }

    protected override void Update()
    {
        //後でメソッド化して呼び出してます
        base.Update();

        // Each slot's triples are always name, HP, attack in that order; the first argument is the
        // slot's start ID and matches the isMonsters index tested.
        if (isMonsters[0])
        {
            Monster(0, //モンスターのスタートID
                    "Mon1", Mon1HP, Mon1Attack,
                    "Mon1", Mon1HP, Mon1Attack,
                    "Mon1", Mon1HP, Mon1Attack,
                    "Monster"
                   );
        }
        if (isMonsters[1])
        {
            Monster(1, //モンスターのスタートID
                    "Mon1", Mon1HP, Mon1Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon1", Mon1HP, Mon1Attack,
                    "Monster"
                   );
        }
        if (isMonsters[2])
        {
            Monster(2, //モンスターのスタートID
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon1", Mon1HP, Mon1Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Monster"
                   );
        }
        if (isMonsters[3])
        {
            Monster(3, //モンスターのスタートID
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon1", Mon1HP, Mon1Attack,
                    "Mon1", Mon1HP, Mon1Attack,
                    "Monster"
                   );

        }
        if (isMonsters[4])
        {
            // Multiplying by 1.5f gives a float that the cast truncates toward zero, so an odd
            // base such as 101 becomes 151.5 and then 151.
            Monster(4, //モンスターのスタートID
                    "Mon1", (int)(Mon1HP * 1.5f), (int)(Mon1Attack * 1.5f),
                    "Mon2", (int)(Mon2HP * 1.5f), (int)(Mon2Attack * 1.5f),
                    "Mon2", (int)(Mon2HP * 1.5f), (int)(Mon2Attack * 1.5f),
                    "Monster"
                   );
        }
    }
}
