/// <summary>
/// 第二把武器拖尾：拖尾的步进与 MyWeaponTrail 相同
/// </summary>
public class MyWeaponTrai2 : MyWeaponTrail
{
    public void heroIdle2()
    {
        //清除武器拖尾；
        myTrail.ClearTrail();
    }
}
