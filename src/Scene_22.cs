//ステージ12
public class Scene_22 : SceneRoot
{
    protected override void Start()
    {
        // Assigned before base.Start() so the base setup uses this stage's HP, attack and level.
        HPRoot = 7000;
        AttackRoot = 1100;
        MonLV = 22;

        base.Start();

        // Set after the base setup so this value takes precedence; only the MonsterTime 1 branch
        // below sets it to false.
        isMonsterTimes = true;
    }

    protected override void Update()
    {
        //後でメソッド化して呼び出してます
        base.Update();

        // Slots 0 to 3 spawn at base stats with the "Monster" tag.
        if (isMonsters[0])
        {
            Monster(0, //モンスターのスタートID
                    "Mon3", Mon3HP, Mon3Attack,
                    "Mon4", Mon4HP, Mon4Attack,
                    "Mon5", Mon5HP, Mon5Attack,
                    "Monster"
                   );
        }
        if (isMonsters[1])
        {
            Monster(1, //モンスターのスタートID
                    "Mon6", Mon6HP, Mon6Attack,
                    "Mon3", Mon3HP, Mon3Attack,
                    "Mon4", Mon4HP, Mon4Attack,
                    "Monster"
                   );
        }
        if (isMonsters[2])
        {
            Monster(2, //モンスターのスタートID
                    "Mon4", Mon4HP, Mon4Attack,
                    "Mon6", Mon6HP, Mon6Attack,
                    "Mon4", Mon4HP, Mon4Attack,
                    "Monster"
                   );
        }
        if (isMonsters[3])
        {
            Monster(3, //モンスターのスタートID
                    "Mon3", Mon3HP, Mon3Attack,
                    "Mon5", Mon5HP, Mon5Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Monster"
                   );

        }
        // Both slot 4 lineups scale HP and attack by 1.5f and truncate to int, so a base HP of 201
        // becomes 301.5 and then 301. These are separate if statements, so the MonsterTime 1 test
        // sees any change made during the MonsterTime 0 Monster call.
        if (isMonsters[4] && MonsterTime == 0)
        {
            Monster(4, //モンスターのスタートID
                    "Mon1", (int)(Mon1HP * 1.5f), (int)(Mon1Attack * 1.5f),
                    "Mon4", (int)(Mon4HP * 1.5f), (int)(Mon4Attack * 1.5f),
                    "Mon6", (int)(Mon6HP * 1.5f), (int)(Mon6Attack * 1.5f),
                    "Monster"
                   );
        }
        if (isMonsters[4] && MonsterTime == 1)
        {
            Monster(4, //モンスターのスタートID
                    "Mon3", (int)(Mon3HP * 1.5f), (int)(Mon3Attack * 1.5f),
                    "Mon4", (int)(Mon4HP * 1.5f), (int)(Mon4Attack * 1.5f),
                    "Mon5", (int)(Mon5HP * 1.5f), (int)(Mon5Attack * 1.5f),
                    "Monster"
                   );
            // The reset runs only after the MonsterTime 1 lineup has been passed to Monster.
            isMonsterTimes = false;
        }
    }
}
