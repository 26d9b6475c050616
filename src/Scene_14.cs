//ステージ４
public class Scene_14 : SceneRoot
{
    protected override void Start()
    {
        // Assigned before base.Start() so the base setup runs with this stage's HP, attack and
        // level. This stage never sets isMonsterTimes, and slot 4 has a single lineup.
        HPRoot = 1800;
        AttackRoot = 700;
        MonLV = 14;

        base.Start();
    }

    protected override void Update()
    {
        //後でメソッド化して呼び出してます
        base.Update();

        // Each call passes the slot's start ID, then three name, HP and attack triples in that
        // order, then the "Monster" tag.
        if (isMonsters[0])
        {
            Monster(0, //モンスターのスタートID
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon3", Mon3HP, Mon3Attack,
                    "Mon1", Mon1HP, Mon1Attack,
                    "Monster"
                   );
        }
        if (isMonsters[1])
        {
            Monster(1, //モンスターのスタートID
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon4", Mon4HP, Mon4Attack,
                    "Mon4", Mon4HP, Mon4Attack,
                    "Monster"
                   );
        }
        if (isMonsters[2])
        {
            Monster(2, //モンスターのスタートID
                    "Mon4", Mon4HP, Mon4Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon1", Mon1HP, Mon1Attack,
                    "Monster"
                   );
        }
        if (isMonsters[3])
        {
            Monster(3, //モンスターのスタートID
                    "Mon1", Mon1HP, Mon1Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Monster"
                   );

        }
        // Slot 4 is the only scaled wave: every HP and attack is tripled with integer
        // multiplication, so a base HP of 120 becomes exactly 360 with no rounding.
        if (isMonsters[4])
        {
            Monster(4, //モンスターのスタートID
                    "Mon3", Mon3HP * 3, Mon3Attack * 3,
                    "Mon1", Mon1HP * 3, Mon1Attack * 3,
                    "Mon4", Mon4HP * 3, Mon4Attack * 3,
                    "Monster"
                   );
        }
    }
}
