//ステージ16
public class Scene_26 : SceneRoot
{
    protected override void Start()
    {
        // Assigned before base.Start(); these HP and attack bases equal the previous stage's
        // values, while MonLV still rises.
        HPRoot = 12000;
        AttackRoot = 1200;
        MonLV = 26;

        base.Start();
    }

    protected override void Update()
    {
        //後でメソッド化して呼び出してます
        base.Update();

        // Slots 0, 1 and 3 scale only HP, by 0.5f, 0.8f and 1.2f, and leave attack at base; slot 2
        // is unscaled. The cast truncates, so a base HP of 101 at 0.5f gives 50.5 and then 50.
        if (isMonsters[0])
        {
            Monster(0, //モンスターのスタートID
                    "Mon2", (int)(Mon2HP * 0.5f), Mon2Attack,
                    "Mon5", (int)(Mon5HP * 0.5f), Mon5Attack,
                    "Mon7", (int)(Mon7HP * 0.5f), Mon7Attack,
                    "Monster"
                   );
        }
        if (isMonsters[1])
        {
            Monster(1, //モンスターのスタートID
                    "Mon5", (int)(Mon5HP * 0.8f), Mon5Attack,
                    "Mon6", (int)(Mon6HP * 0.8f), Mon6Attack,
                    "Mon3", (int)(Mon3HP * 0.8f), Mon3Attack,
                    "Monster"
                   );
        }
        if (isMonsters[2])
        {
            Monster(2, //モンスターのスタートID
                    "Mon3", Mon3HP, Mon3Attack,
                    "Mon7", Mon7HP, Mon7Attack,
                    "Mon2", Mon2HP, Mon2Attack,
                    "Monster"
                   );
        }
        if (isMonsters[3])
        {
            Monster(3, //モンスターのスタートID
                    "Mon6", (int)(Mon6HP * 1.2f), Mon6Attack,
                    "Mon3", (int)(Mon3HP * 1.2f), Mon3Attack,
                    "Mon7", (int)(Mon7HP * 1.2f), Mon7Attack,
                    "Monster"
                   );

        }
        // Slot 4 doubles both HP and attack with integer multiplication. This stage never sets
        // isMonsterTimes, so a single lineup is used.
        if (isMonsters[4])
        {
            Monster(4, //モンスターのスタートID
                    "Mon6", Mon6HP * 2, Mon6Attack * 2,
                    "Mon5", Mon5HP * 2, Mon5Attack * 2,
                    "Mon4", Mon4HP * 2, Mon4Attack * 2,
                    "Monster"
                   );
        }
    }
}
