//ステージ６
public class Scene_16 : SceneRoot
{
    protected override void Start()
    {
        // Assigned before base.Start() so the base setup uses this stage's HP, attack and level.
        HPRoot = 2200;
        AttackRoot = 850;
        MonLV = 16;

        base.Start();
    }

    /// <summary>
    /// base.Update() runs before any spawn check, so any change it makes to isMonsters this frame
    /// is already seen by the checks below.
    /// </summary>
    protected override void Update()
    {
        //後でメソッド化して呼び出してます
        base.Update();

        if (isMonsters[0])
        {
            Monster(0, //モンスターのスタートID
                    "Mon1", Mon1HP, Mon3Attack,
                    "Mon3", Mon3HP, Mon3Attack,
                    "Mon4", Mon4HP, Mon3Attack,
                    "Monster"
                   );
        }
        if (isMonsters[1])
        {
            // The Mon5 triple appears at unscaled strength here, as in slot 2.
            Monster(1, //モンスターのスタートID
                    "Mon5", Mon5HP, Mon5Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Monster"
                   );
        }
        if (isMonsters[2])
        {
            Monster(2, //モンスターのスタートID
                    "Mon4", Mon4HP, Mon4Attack,
                    "Mon5", Mon5HP, Mon5Attack,
                    "Mon2", Mon2HP, Mon2Attack,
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
        // Slot 4 doubles every HP and attack with integer multiplication, for example a base
        // attack of 45 becomes 90. No MonsterTime split exists here, so a single lineup is used.
        if (isMonsters[4])
        {
            Monster(4, //モンスターのスタートID
                    "Mon4", Mon4HP * 2, Mon4Attack * 2,
                    "Mon2", Mon2HP * 2, Mon2Attack * 2,
                    "Mon5", Mon5HP * 2, Mon5Attack * 2,
                    "Monster"
                   );
        }
    }
}
