/*
 * Shows a list of skills and a detail panel for the one clicked. UpdateSkill loads the skill
 * config array and attaches a MyEventSystem to each entry in Skills, carrying that entry's index.
 * A click raises ClickSkill, and ValueToPanel fills the detail texts from the config entry at that
 * index and highlights the chosen entry.
 */
using LitJson;
using UnityEngine.UI;
using UnityEngine;

public class SkillWnd : WindowRoot
{
    public Button QuitBtn;
    public GameObject SkillMsg;              //技能详情界面
    AnalysisJson analysisJson = new AnalysisJson();
    public Transform[] Skills;
    SkillData[] skillDatas;                  //技能数据

    public Transform SkillFather;
    //技能详情
    public Text SkillNameTxt;
    public Text StudyLvTxt;
    public Text CDTxt;
    public Text expendMpTxt;
    public Text sklMsgTxt;

    //单例模式
    public static SkillWnd Instance;
    public override void AwakeInstance()
    {
        Instance = this;
        base.AwakeInstance();
    }

    public void Init()
    {
        QuitBtn.onClick.AddListener(() => { mainCityUISys.CloseSkill(); audioSrc.UIPlayAudio("MenuCancel"); });
        UpdateSkill();
    }

    public void UpdateSkill()
    {
        // Config entries are matched to Skills by index, so the array needs at least as many items
        // as Skills.
        skillDatas = analysisJson.ReadJson<SkillData[]>( DataPath.ReadSkillCfgPath );

        for(int i = 0; i < Skills.Length; i ++ )
        {
            // Child 0 of each skill is its highlight, and all highlights start hidden.
            Skills[i].GetChild(0).gameObject.SetActive(false);
        }

        //添加监听
        for (int i = 0; i < Skills.Length; i++)
        {
            Skills[i].gameObject.AddComponent<MyEventSystem>();
            // GetComponent returns the first MyEventSystem on the object, which is the one just
            // added when the skill had none before.
            Skills[i].gameObject.GetComponent<MyEventSystem>().SkillNumber = i;
            Skills[i].gameObject.GetComponent<MyEventSystem>().ClickSkill += ValueToPanel;
        }
    }

    public void ValueToPanel(int skillNumber)
    {
        audioSrc.UIPlayAudio("Click");

        SkillMsg.SetActive(true);

        // skillNumber comes from the index set in UpdateSkill, so it selects the config entry for
        // the skill that was clicked.
        SkillNameTxt.text = skillDatas[skillNumber].SkillNameTxt;
        StudyLvTxt.text = skillDatas[skillNumber].StudyLvTxt;
        CDTxt.text = skillDatas[skillNumber].CDTxt;
        expendMpTxt.text = skillDatas[skillNumber].expendMpTxt.ToString();
        sklMsgTxt.text = skillDatas[skillNumber].sklMsgTxt;

        for (int i = 0; i < Skills.Length; i++)
        {
            Skills[i].GetChild(0).gameObject.SetActive(false);
        }
        // The highlight is found through SkillFather's children, so their order must match Skills
        // for the right entry to light up.
        SkillFather.GetChild(skillNumber).GetChild(0).gameObject.SetActive(true);
    }
}
