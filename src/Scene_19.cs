//ステージ９
public class Scene_19 : SceneRoot
{
    protected override void Start()
    {
        // Assigned before base.Start() so the base setup uses this stage's HP, attack and level.
        HPRoot = 2800;
        AttackRoot = 950;
        MonLV = 19;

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
                    "Mon5", Mon5HP, Mon5Attack,
                    "Monster"
                   );
        }
        if (isMonsters[2])
        {
            Monster(2, //モンスターのスタートID
                    "Mon1", Mon1HP, Mon1Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon1", Mon1HP, Mon1Attack,
                    "Monster"
                   );
        }
        if (isMonsters[3])
        {
            Monster(3, //モンスターのスタートID
                    "Mon4", Mon4HP, Mon4Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Monster"
                   );

        }
        // Slot 4 triples each HP and attack with integer multiplication, so a base HP of 90
        // becomes 270 exactly. This stage never sets isMonsterTimes, and slot 4 has one lineup.
        if (isMonsters[4])
        {
            Monster(4, //モンスターのスタートID
                    "Mon5", Mon5HP * 3, Mon5Attack * 3,
                    "Mon3", Mon3HP * 3, Mon3Attack * 3,
                    "Mon2", Mon2HP * 3, Mon2Attack * 3,
                    "Monster"
                   );
        }
    }
}
