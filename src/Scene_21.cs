//ステージ11
public class Scene_21 : SceneRoot
{
    protected override void Start()
    {
        // Assigned before base.Start() so the base setup reads this stage's values; HPRoot here is
        // 5000.
        HPRoot = 5000;
        AttackRoot = 1100;
        MonLV = 21;

        base.Start();
    }

    protected override void Update()
    {
        //後でメソッド化して呼び出してます
        base.Update();

        // Each call passes the slot's start ID, three name, HP and attack triples at base
        // strength, and the "Monster" tag.
        if (isMonsters[0])
        {
            Monster(0, //モンスターのスタートID
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon5", Mon5HP, Mon5Attack,
                    "Mon4", Mon4HP, Mon4Attack,
                    "Monster"
                   );
        }
        if (isMonsters[1])
        {
            Monster(1, //モンスターのスタートID
                    "Mon5", Mon5HP, Mon5Attack,
                    "Mon6", Mon6HP, Mon6Attack,
                    "Mon4", Mon4HP, Mon4Attack,
                    "Monster"
                   );
        }
        if (isMonsters[2])
        {
            Monster(2, //モンスターのスタートID
                    "Mon3", Mon3HP, Mon3Attack,
                    "Mon5", Mon5HP, Mon5Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Monster"
                   );
        }
        if (isMonsters[3])
        {
            Monster(3, //モンスターのスタートID
                    "Mon6", Mon6HP, Mon6Attack,
                    "Mon3", Mon3HP, Mon3Attack,
                    "Mon5", Mon5HP, Mon5Attack,
                    "Monster"
                   );

        }
        // Slot 4 doubles every HP and attack with integer multiplication, for example a base HP of
        // 75 becomes 150. This stage never sets isMonsterTimes, so a single lineup is used.
        if (isMonsters[4])
        {
            Monster(4, //モンスターのスタートID
                    "Mon6", Mon6HP * 2, Mon6Attack * 2,
                    "Mon6", Mon6HP * 2, Mon6Attack * 2,
                    "Mon4", Mon4HP * 2, Mon4Attack * 2,
                    "Monster"
                   );
        }
    }
}
