/*
 * Saves and loads objects as JSON files through LitJson, and seeds the persistent save and config
 * files from bundled Resources text assets. ConvertAndroid should run before ReadJson is used on
 * the DataPath files, because ReadJson gives default(T) for a file that does not exist yet.
 */
using System.IO;
using LitJson;
using UnityEngine;
using System.Text.RegularExpressions;

public class AnalysisJson
{
    public void WriteJson<T>(T data,string path)
    {
        StreamWriter sw =new StreamWriter(path);
        var json = JsonMapper.ToJson(data);
        string strOutput = new Regex(@"(?i)\\[uU]([0-9a-f]{4})").Replace(json,
               delegate (Match m) { return ((char)System.Convert.ToInt32(m.Groups[1].Value, 16)).ToString(); });
        sw.Write(strOutput);
        sw.Close();
    }

    public T ReadJson<T>(string path)
    {
        if (File.Exists(path))
        {
            string json = File.ReadAllText(path);
            return JsonMapper.ToObject<T>(json);
        }
        // A missing file yields default(T), which is null for reference types, instead of
        // throwing.
        return default(T);
    }

    public void ConvertAndroid()
    {
        // Each target file is written only when absent, so an existing save or edited config is
        // never overwritten by the bundled default.
        if ( !File.Exists(DataPath.PropertyJs))
        {
            TextAsset text = Resources.Load<TextAsset>("JsonData\\SaveJson\\Property");
            StreamWriter sw = new StreamWriter(DataPath.PropertyJs);
            sw.Write(text.text);
            sw.Close();
        }

        if ( !File.Exists(DataPath.SvPckWpnJs))
        {
            TextAsset text = Resources.Load<TextAsset>("JsonData\\SaveJson\\PackJosn");
            StreamWriter sw = new StreamWriter(DataPath.SvPckWpnJs);
            sw.Write(text.text);
            sw.Close();
        }

        if ( !File.Exists(DataPath.TaskJs))
        {
            TextAsset text = Resources.Load<TextAsset>("JsonData\\SaveJson\\TaskJson");
            StreamWriter sw = new StreamWriter(DataPath.TaskJs);
            sw.Write(text.text);
            sw.Close();
        }

        if (!File.Exists(DataPath.ReadSkillCfgPath))
        {
            TextAsset text = Resources.Load<TextAsset>("JsonData\\ConfigJson\\SkillConfig");
            StreamWriter sw = new StreamWriter(DataPath.ReadSkillCfgPath);
            sw.Write(text.text);
            sw.Close();
        }

        if (!File.Exists(DataPath.ReadWpnCfgPath))
        {
            TextAsset text = Resources.Load<TextAsset>("JsonData\\ConfigJson\\WpnConfig");
            StreamWriter sw = new StreamWriter(DataPath.ReadWpnCfgPath);
            sw.Write(text.text);
            sw.Close();
        }
    }
}
