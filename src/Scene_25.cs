//ステージ15
public class Scene_25 : SceneRoot
{
    protected override void Start()
    {
        // Assigned before base.Start() so the base setup uses this stage's HP, attack and level.
        HPRoot = 12000;
        AttackRoot = 1200;
        MonLV = 25;

        base.Start();

        // Set after the base setup so this value wins; the MonsterTime 1 branch below clears it.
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
                    "Mon6", Mon6HP, Mon6Attack,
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
                    "Mon5", Mon5HP, Mon5Attack,
                    "Mon3", Mon3HP, Mon3Attack,
                    "Monster"
                   );
        }
        if (isMonsters[3])
        {
            Monster(3, //モンスターのスタートID
                    "Mon6", Mon6HP, Mon6Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon4", Mon4HP, Mon4Attack,
                    "Monster"
                   );

        }
        // This lineup carries the "Boss" tag. The first two members keep base stats, while the
        // third has its HP multiplied by 6 and its attack by 3.
        if (isMonsters[4] && MonsterTime == 0)
        {
            Monster(4, //モンスターのスタートID
                    "Mon3", Mon3HP, Mon3Attack,
                    "Mon6", Mon6HP, Mon6Attack,
                    "Mon7", Mon7HP * 6, Mon7Attack * 3,
                    "Boss"
                   );
        }
        // Once isWin is true this block is skipped, including the isMonsterTimes reset inside it.
        if (isMonsters[4] && MonsterTime == 1 && !isWin)
        {
            Monster(4, //モンスターのスタートID
                    "Mon5", Mon5HP, Mon5Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon4", Mon4HP, Mon4Attack,
                    "Monster"
                   );
            isMonsterTimes = false;
        }
    }
}
