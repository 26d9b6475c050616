//ステージ18
public class Scene_28 : SceneRoot
{
    protected override void Start()
    {
        // Assigned before base.Start() so the base setup uses this stage's HP, attack and level.
        HPRoot = 14000;
        AttackRoot = 1300;
        MonLV = 28;

        base.Start();

        // Set after base.Start() so this value takes precedence; the MonsterTime 2 branch clears
        // it.
        isMonsterTimes = true;
    }

    protected override void Update()
    {
        //後でメソッド化して呼び出してます
        base.Update();

        // Slots 0, 1 and 3 multiply only HP, by 0.5f, 0.8f and 1.2f respectively, and cast to int,
        // so a base HP of 75 at 0.5f gives 37.5 and then 37. Attack stays at base, and slot 2 is
        // unscaled.
        if (isMonsters[0])
        {
            Monster(0, //モンスターのスタートID
                    "Mon6", (int)(Mon6HP * 0.5f), Mon6Attack,
                    "Mon3", (int)(Mon3HP * 0.5f), Mon3Attack,
                    "Mon5", (int)(Mon5HP * 0.5f), Mon5Attack,
                    "Monster"
                   );
        }
        if (isMonsters[1])
        {
            Monster(1, //モンスターのスタートID
                    "Mon7", (int)(Mon7HP * 0.8f), Mon7Attack,
                    "Mon5", (int)(Mon5HP * 0.8f), Mon5Attack,
                    "Mon4", (int)(Mon4HP * 0.8f), Mon4Attack,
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
                    "Mon5", (int)(Mon5HP * 1.2f), Mon5Attack,
                    "Monster"
                   );

        }
        // Slot 4 has three unscaled lineups selected by MonsterTime values 0, 1 and 2. These are
        // independent if statements, so a later test reads MonsterTime after the earlier Monster
        // call.
        if (isMonsters[4] && MonsterTime == 0)
        {
            Monster(4, //モンスターのスタートID
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon6", Mon6HP, Mon6Attack,
                    "Mon7", Mon7HP, Mon7Attack,
                    "Monster"
                   );
        }
        if (isMonsters[4] && MonsterTime == 1)
        {
            Monster(4, //モンスターのスタートID
                    "Mon5", Mon5HP, Mon5Attack,
                    "Mon4", Mon4HP, Mon4Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Monster"
                   );
        }
        if (isMonsters[4] && MonsterTime == 2)
        {
            Monster(4, //モンスターのスタートID
                    "Mon6", Mon6HP, Mon6Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon4", Mon4HP, Mon4Attack,
                    "Monster"
                   );
            // Only the third lineup's branch resets the flag, after its Monster call.
            isMonsterTimes = false;
        }
    }
}
