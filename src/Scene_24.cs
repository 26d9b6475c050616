//ステージ14
public class Scene_24 : SceneRoot
{
    protected override void Start()
    {
        // Assigned before base.Start() so the base setup reads this stage's HP, attack and level.
        HPRoot = 11000;
        AttackRoot = 1200;
        MonLV = 24;

        base.Start();
    }

    protected override void Update()
    {
        //後でメソッド化して呼び出してます
        base.Update();

        // Each call passes its start ID, three name, HP and attack triples at base strength, and
        // the "Monster" tag.
        if (isMonsters[0])
        {
            Monster(0, //モンスターのスタートID
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon5", Mon5HP, Mon5Attack,
                    "Mon3", Mon3HP, Mon3Attack,
                    "Monster"
                   );
        }
        if (isMonsters[1])
        {
            Monster(1, //モンスターのスタートID
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon4", Mon4HP, Mon4Attack,
                    "Mon6", Mon6HP, Mon6Attack,
                    "Monster"
                   );
        }
        if (isMonsters[2])
        {
            Monster(2, //モンスターのスタートID
                    "Mon6", Mon6HP, Mon6Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon6", Mon6HP, Mon6Attack,
                    "Monster"
                   );
        }
        if (isMonsters[3])
        {
            Monster(3, //モンスターのスタートID
                    "Mon4", Mon4HP, Mon4Attack,
                    "Mon5", Mon5HP, Mon5Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Monster"
                   );

        }
        // Slot 4 triples every HP and attack with integer multiplication, so a base attack of 40
        // becomes 120. This stage never sets isMonsterTimes, and slot 4 has one lineup.
        if (isMonsters[4])
        {
            Monster(4, //モンスターのスタートID
                    "Mon6", Mon6HP * 3, Mon6Attack * 3,
                    "Mon3", Mon3HP * 3, Mon3Attack * 3,
                    "Mon4", Mon4HP * 3, Mon4Attack * 3,
                    "Monster"
                   );
        }
    }
}
