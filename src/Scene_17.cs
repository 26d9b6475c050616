//ステージ7
public class Scene_17 : SceneRoot
{
    protected override void Start()
    {
        // Assigned before base.Start() so the base setup sees this stage's values; AttackRoot
        // equals the previous stage's 850 while HPRoot rises to 2400.
        HPRoot = 2400;
        AttackRoot = 850;
        MonLV = 17;

        base.Start();

        // Set after the base setup so it takes precedence; only the MonsterTime 1 branch below
        // sets it to false.
        isMonsterTimes = true;
    }

    protected override void Update()
    {
        //後でメソッド化して呼び出してます
        base.Update();

        // Slots 0 to 3 spawn their lineups at base stats with the "Monster" tag.
        if (isMonsters[0])
        {
            Monster(0, //モンスターのスタートID
                    "Mon3", Mon3HP, Mon3Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon5", Mon5HP, Mon5Attack,
                    "Monster"
                   );
        }
        if (isMonsters[1])
        {
            Monster(1, //モンスターのスタートID
                    "Mon1", Mon1HP, Mon1Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon4", Mon4HP, Mon4Attack,
                    "Monster"
                   );
        }
        if (isMonsters[2])
        {
            Monster(2, //モンスターのスタートID
                    "Mon4", Mon4HP, Mon4Attack,
                    "Mon1", Mon1HP, Mon1Attack,
                    "Mon5", Mon5HP, Mon5Attack,
                    "Monster"
                   );
        }
        if (isMonsters[3])
        {
            Monster(3, //モンスターのスタートID
                    "Mon3", Mon3HP, Mon3Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Monster"
                   );

        }
        // Both slot 4 lineups scale HP and attack by 1.5f and truncate to int, so a base attack of
        // 33 gives 49.5 and then 49. These are separate if statements, so the second is tested
        // against MonsterTime as it stands after the first Monster call.
        if (isMonsters[4] && MonsterTime == 0)
        {
            Monster(4, //モンスターのスタートID
                    "Mon4", (int)(Mon4HP * 1.5f), (int)(Mon4Attack * 1.5f),
                    "Mon2", (int)(Mon2HP * 1.5f), (int)(Mon2Attack * 1.5f),
                    "Mon2", (int)(Mon2HP * 1.5f), (int)(Mon2Attack * 1.5f),
                    "Monster"
                   );
        }
        if (isMonsters[4] && MonsterTime == 1)
        {
            Monster(4, //モンスターのスタートID
                    "Mon3", (int)(Mon3HP * 1.5f), (int)(Mon3Attack * 1.5f),
                    "Mon3", (int)(Mon3HP * 1.5f), (int)(Mon3Attack * 1.5f),
                    "Mon5", (int)(Mon5HP * 1.5f), (int)(Mon5Attack * 1.5f),
                    "Monster"
                   );
            // Runs only after the MonsterTime 1 Monster call, so the MonsterTime 0 lineup never
            // clears the flag.
            isMonsterTimes = false;
        }
    }
}
