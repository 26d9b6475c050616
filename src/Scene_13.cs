//ステージ３
public class Scene_13 : SceneRoot
{
    /// <summary>
    /// Monster base stats and MonLV are set per stage; MonLV matches the number in the class name.
    /// </summary>
    protected override void Start()
    {
        // These are assigned before base.Start() is called, so the base setup already sees this
        // stage's HP, attack and level values.
        HPRoot = 1600;
        AttackRoot = 600;
        MonLV = 13;

        base.Start();

        // Set after base.Start() returns, so this value replaces anything the base setup assigned;
        // only the MonsterTime 2 branch in Update sets it back to false.
        isMonsterTimes = true;
    }

    protected override void Update()
    {
        //後でメソッド化して呼び出してます
        base.Update();

        // Each of indices 0 to 3 passes a fixed lineup of three name, HP and attack triples plus
        // the "Monster" tag, and Monster is called on every frame that the matching flag is true.
        if (isMonsters[0])
        {
            Monster(0, //モンスターのスタートID
                   "Mon1", Mon1HP, Mon1Attack,
                   "Mon3", Mon3HP, Mon3Attack,
                   "Mon1", Mon1HP, Mon1Attack,
                   "Monster"
                   );
        }
        if (isMonsters[1])
        {
            Monster(1, //モンスターのスタートID
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Monster"
                   );
        }
        if (isMonsters[2])
        {
            Monster(2, //モンスターのスタートID
                    "Mon4", Mon4HP, Mon4Attack,
                    "Mon3", Mon3HP, Mon3Attack,
                    "Mon1", Mon1HP, Mon1Attack,
                    "Monster"
                   );
        }
        if (isMonsters[3])
        {
            Monster(3, //モンスターのスタートID
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Monster"
                   );

        }
        // Slot 4 picks its lineup from MonsterTime, which this class reads but never changes.
        // These are separate if statements rather than else-if, so each later condition is tested
        // against whatever MonsterTime holds after the previous Monster call.
        if (isMonsters[4] && MonsterTime == 0)
        {
            Monster(4, //モンスターのスタートID
                    "Mon3", Mon3HP, Mon3Attack,
                    "Mon1", Mon1HP, Mon1Attack,
                    "Mon4", Mon4HP, Mon4Attack,
                    "Monster"
                   );
        }
        if (isMonsters[4] && MonsterTime == 1)
        {
            Monster(4, //モンスターのスタートID
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Monster"
                   );
        }
        if (isMonsters[4] && MonsterTime == 2)
        {
            Monster(4, //モンスターのスタートID
                    "Mon3", Mon3HP, Mon3Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon4", Mon4HP, Mon4Attack,
                    "Monster"
                   );
            // The reset runs only inside this last branch, after its Monster call has been made.
            isMonsterTimes = false;
        }
    }
}
