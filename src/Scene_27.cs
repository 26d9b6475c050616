//ステージ17
public class Scene_27 : SceneRoot
{
    protected override void Start()
    {
        // Assigned before base.Start() so the base setup reads this stage's HP, attack and level.
        HPRoot = 13000;
        AttackRoot = 1300;
        MonLV = 27;

        base.Start();

        // Set after the base setup so this value overrides it; only the MonsterTime 1 branch sets
        // it to false.
        isMonsterTimes = true;
    }

    protected override void Update()
    {
        //後でメソッド化して呼び出してます
        base.Update();

        // Slots 0, 1 and 3 scale HP alone by 0.5f, 0.8f and 1.2f, truncating to int, while attack
        // keeps its base value; for example a base HP of 100 at 0.8f gives 80. Slot 2 uses base
        // stats.
        if (isMonsters[0])
        {
            Monster(0, //モンスターのスタートID
                    "Mon6", (int)(Mon6HP * 0.5f), Mon6Attack,
                    "Mon4", (int)(Mon4HP * 0.5f), Mon4Attack,
                    "Mon5", (int)(Mon5HP * 0.5f), Mon5Attack,
                    "Monster"
                   );
        }
        if (isMonsters[1])
        {
            Monster(1, //モンスターのスタートID
                    "Mon6", (int)(Mon6HP * 0.8f), Mon6Attack,
                    "Mon3", (int)(Mon3HP * 0.8f), Mon3Attack,
                    "Mon7", (int)(Mon7HP * 0.8f), Mon7Attack,
                    "Monster"
                   );
        }
        if (isMonsters[2])
        {
            Monster(2, //モンスターのスタートID
                    "Mon4", Mon4HP, Mon4Attack,
                    "Mon4", Mon4HP, Mon4Attack,
                    "Mon4", Mon4HP, Mon4Attack,
                    "Monster"
                   );
        }
        if (isMonsters[3])
        {
            Monster(3, //モンスターのスタートID
                    "Mon6", (int)(Mon6HP * 1.2f), Mon6Attack,
                    "Mon6", (int)(Mon6HP * 1.2f), Mon6Attack,
                    "Mon6", (int)(Mon6HP * 1.2f), Mon6Attack,
                    "Monster"
                   );

        }
        // Both slot 4 lineups scale HP and attack by 1.5f with truncation, so 101 becomes 151.
        // They are separate if statements, so the MonsterTime 1 test sees any change made during
        // the MonsterTime 0 Monster call.
        if (isMonsters[4] && MonsterTime == 0)
        {
            Monster(4, //モンスターのスタートID
                    "Mon3", (int)(Mon3HP * 1.5f), (int)(Mon3Attack * 1.5f),
                    "Mon7", (int)(Mon7HP * 1.5f), (int)(Mon7Attack * 1.5f),
                    "Mon6", (int)(Mon6HP * 1.5f), (int)(Mon6Attack * 1.5f),
                    "Monster"
                   );
        }
        if (isMonsters[4] && MonsterTime == 1)
        {
            Monster(4, //モンスターのスタートID
                    "Mon5", (int)(Mon5HP * 1.5f), (int)(Mon5Attack * 1.5f),
                    "Mon4", (int)(Mon4HP * 1.5f), (int)(Mon4Attack * 1.5f),
                    "Mon3", (int)(Mon3HP * 1.5f), (int)(Mon3Attack * 1.5f),
                    "Monster"
                   );
            // This reset follows only the MonsterTime 1 lineup.
            isMonsterTimes = false;
        }
    }
}
