//ステージ10
public class Scene_20 : SceneRoot
{
    protected override void Start()
    {
        // Assigned before base.Start() so the base setup sees this stage's HP, attack and level.
        HPRoot = 3000;
        AttackRoot = 1000;
        MonLV = 20;

        base.Start();

        // Set after base.Start() so this value overrides the base setup; it is cleared in the
        // MonsterTime 1 branch of Update.
        isMonsterTimes = true;

    }

    protected override void Update()
    {
        //後でメソッド化して呼び出してます
        base.Update();

        // Slots 0 to 3 use unscaled base stats with the "Monster" tag.
        if (isMonsters[0])
        {
            Monster(0, //モンスターのスタートID
                    "Mon2", Mon2HP, Mon2Attack,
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
                    "Mon4", Mon4HP, Mon4Attack,
                    "Monster"
                   );
        }
        if (isMonsters[2])
        {
            Monster(2, //モンスターのスタートID
                    "Mon4", Mon4HP, Mon4Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Monster"
                   );
        }
        if (isMonsters[3])
        {
            Monster(3, //モンスターのスタートID
                    "Mon1", Mon1HP, Mon1Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon5", Mon5HP, Mon5Attack,
                    "Monster"
                   );

        }
        // This lineup carries the "Boss" tag. Its third member's HP is multiplied by 6 while its
        // attack only doubles, and the first two members double both values.
        if (isMonsters[4] && MonsterTime == 0)
        {
            Monster(4, //モンスターのスタートID
                    "Mon3", Mon3HP * 2, Mon3Attack * 2,
                    "Mon2", Mon2HP * 2, Mon2Attack * 2,
                    "Mon6", Mon6HP * 6, Mon6Attack * 2,
                    "Boss"
                   );
        }
        // Skipped once isWin is true, which also skips the isMonsterTimes reset inside this block.
        if (isMonsters[4] && MonsterTime == 1 && !isWin)
        {
            Monster(4, //モンスターのスタートID
                    "Mon5", Mon5HP * 2, Mon5Attack * 2,
                    "Mon2", Mon2HP * 2, Mon2Attack * 2,
                    "Mon3", Mon3HP * 2, Mon3Attack * 2,
                    "Monster"
                   );
            isMonsterTimes = false;
        }
    }

}
