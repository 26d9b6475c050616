//ステージ５
public class Scene_15 : SceneRoot
{
    protected override void Start()
    {
        // Assigned before base.Start() so the base setup reads this stage's numbers rather than
        // the inherited ones.
        HPRoot = 2000;
        AttackRoot = 800;
        MonLV = 15;

        base.Start();

        // Set after the base setup so it overrides any value assigned there; Update clears it in
        // the MonsterTime 1 branch.
        isMonsterTimes = true;
    }

    protected override void Update()
    {
        //後でメソッド化して呼び出してます
        base.Update();

        // Slots 0 to 3 use unscaled base stats and the "Monster" tag.
        if (isMonsters[0])
        {
            Monster(0, //モンスターのスタートID
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon1", Mon1HP, Mon1Attack,
                    "Mon1", Mon1HP, Mon1Attack,
                    "Monster"
                   );
        }
        if (isMonsters[1])
        {
            Monster(1, //モンスターのスタートID
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon3", Mon3HP, Mon3Attack,
                    "Mon4", Mon4HP, Mon4Attack,
                    "Monster"
                   );
        }
        if (isMonsters[2])
        {
            Monster(2, //モンスターのスタートID
                    "Mon4", Mon4HP, Mon4Attack,
                    "Mon4", Mon4HP, Mon4Attack,
                    "Mon1", Mon1HP, Mon1Attack,
                    "Monster"
                   );
        }
        if (isMonsters[3])
        {
            Monster(3, //モンスターのスタートID
                    "Mon1", Mon1HP, Mon1Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon4", Mon4HP, Mon4Attack,
                    "Monster"
                   );

        }
        // This lineup carries the "Boss" tag. The third member's HP is multiplied by 4 while its
        // attack only doubles; the first two members double both values.
        if (isMonsters[4] && MonsterTime == 0)
        {
            Monster(4, //モンスターのスタートID
                    "Mon3", Mon3HP * 2, Mon3Attack * 2,
                    "Mon2", Mon2HP * 2, Mon2Attack * 2,
                    "Mon5", Mon5HP * 4, Mon5Attack * 2,
                    "Boss"
                   );
        }
        // The !isWin test skips this follow-up lineup once isWin is true. In that case this block
        // does not run, and neither does the isMonsterTimes reset inside it.
        if (isMonsters[4] && MonsterTime == 1 && !isWin)
        {
            Monster(4, //モンスターのスタートID
                    "Mon4", Mon4HP * 2, Mon4Attack * 2,
                    "Mon2", Mon2HP * 2, Mon2Attack * 2,
                    "Mon3", Mon3HP * 2, Mon3Attack * 2,
                    "Monster"
                   );
            isMonsterTimes = false;
        }
    }
}
