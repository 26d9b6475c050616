//ステージ19
public class Scene_29 : SceneRoot
{
    protected override void Start()
    {
        // Assigned before base.Start() so the base setup reads this stage's HP, attack and level.
        HPRoot = 15000;
        AttackRoot = 1400;
        MonLV = 29;

        base.Start();

        // Set after the base setup so this value overrides it; only the MonsterTime 1 branch below
        // sets it to false.
        isMonsterTimes = true;

    }

    protected override void Update()
    {
        //後でメソッド化して呼び出してます
        base.Update();

        // Slots 0, 1 and 3 scale only HP, by 0.5f, 0.8f and 1.2f, then truncate to int; for
        // example a base HP of 51 at 0.5f gives 25. Attack stays at base, and slot 2 is unscaled.
        if (isMonsters[0])
        {
            Monster(0, //モンスターのスタートID
                    "Mon6", (int)(Mon6HP * 0.5f), Mon6Attack,
                    "Mon5", (int)(Mon5HP * 0.5f), Mon5Attack,
                    "Mon3", (int)(Mon3HP * 0.5f), Mon3Attack,
                    "Monster"
                   );
        }
        if (isMonsters[1])
        {
            Monster(1, //モンスターのスタートID
                    "Mon2", (int)(Mon2HP * 0.8f), Mon2Attack,
                    "Mon4", (int)(Mon4HP * 0.8f), Mon4Attack,
                    "Mon6", (int)(Mon6HP * 0.8f), Mon6Attack,
                    "Monster"
                   );
        }
        if (isMonsters[2])
        {
            Monster(2, //モンスターのスタートID
                    "Mon6", Mon6HP, Mon6Attack,
                    "Mon7", Mon7HP, Mon7Attack,
                    "Mon6", Mon6HP, Mon6Attack,
                    "Monster"
                   );
        }
        if (isMonsters[3])
        {
            Monster(3, //モンスターのスタートID
                    "Mon4", (int)(Mon4HP * 1.2f), Mon4Attack,
                    "Mon5", (int)(Mon5HP * 1.2f), Mon5Attack,
                    "Mon3", (int)(Mon3HP * 1.2f), Mon3Attack,
                    "Monster"
                   );

        }
        // Both slot 4 lineups double HP and attack with integer multiplication. The second check
        // is a separate if, so it sees MonsterTime as it stands after the first Monster call.
        if (isMonsters[4] && MonsterTime == 0)
        {
            Monster(4, //モンスターのスタートID
                    "Mon6", Mon6HP * 2, Mon6Attack * 2,
                    "Mon7", Mon7HP * 2, Mon7Attack * 2,
                    "Mon4", Mon4HP * 2, Mon4Attack * 2,
                    "Monster"
                   );
        }
        if (isMonsters[4] && MonsterTime == 1)
        {
            Monster(4, //モンスターのスタートID
                    "Mon5", Mon5HP * 2, Mon5Attack * 2,
                    "Mon3", Mon3HP * 2, Mon3Attack * 2,
                    "Mon4", Mon4HP * 2, Mon4Attack * 2,
                    "Monster"
                   );
            // Reached only after the MonsterTime 1 lineup has been passed to Monster.
            isMonsterTimes = false;
        }
    }
}
