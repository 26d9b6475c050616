//ステージ8
public class Scene_18 : SceneRoot
{
    protected override void Start()
    {
        // Assigned before base.Start() so the base setup reads this stage's HP, attack and level.
        HPRoot = 2600;
        AttackRoot = 900;
        MonLV = 18;

        base.Start();

        // Set after the base setup so this value wins; the MonsterTime 2 branch is the only place
        // here that sets it to false.
        isMonsterTimes = true;
    }

    protected override void Update()
    {
        //後でメソッド化して呼び出してます
        base.Update();

        // Slots 0 to 3 use base stats with no scaling.
        if (isMonsters[0])
        {
            Monster(0, //モンスターのスタートID
                    "Mon1", Mon1HP, Mon1Attack,
                    "Mon3", Mon3HP, Mon3Attack,
                    "Mon4", Mon4HP, Mon4Attack,
                    "Monster"
                   );
        }
        if (isMonsters[1])
        {
            Monster(1, //モンスターのスタートID
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon5", Mon5HP, Mon5Attack,
                    "Mon3", Mon3HP, Mon3Attack,
                    "Monster"
                   );
        }
        if (isMonsters[2])
        {
            Monster(2, //モンスターのスタートID
                    "Mon4", Mon4HP, Mon4Attack,
                    "Mon3", Mon3HP, Mon3Attack,
                    "Mon3", Mon3HP, Mon3Attack,
                    "Monster"
                   );
        }
        if (isMonsters[3])
        {
            Monster(3, //モンスターのスタートID
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon1", Mon1HP, Mon1Attack,
                    "Mon5", Mon5HP, Mon5Attack,
                    "Monster"
                   );

        }
        // Slot 4 has three lineups chosen by MonsterTime values 0, 1 and 2, all at base stats.
        // These are independent if statements, so each later one sees any change to MonsterTime
        // made during the earlier Monster call.
        if (isMonsters[4] && MonsterTime == 0)
        {
            Monster(4, //モンスターのスタートID
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon1", Mon1HP, Mon1Attack,
                    "Mon5", Mon5HP, Mon5Attack,
                    "Monster"
                   );
        }
        if (isMonsters[4] && MonsterTime == 1)
        {
            Monster(4, //モンスターのスタートID
                    "Mon3", Mon3HP, Mon3Attack,
                    "Mon4", Mon4HP, Mon4Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Monster"
                   );
        }
        if (isMonsters[4] && MonsterTime == 2)
        {
            Monster(4, //モンスターのスタートID
                    "Mon5", Mon5HP, Mon5Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Monster"
                   );
            // The reset follows only the third lineup's Monster call.
            isMonsterTimes = false;
        }
    }
}
