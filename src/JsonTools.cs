/*
 * Builds and takes apart two-element JSON arrays of the form [name, body], which pair a function
 * name with its argument, using LitJson or plain string work.
 */
using LitJson;
using UnityEngine;

public static class JsonTools
{
    public static string JsonDataToJson(string funcName,JsonData funcValue)
    {
        JsonData data = new JsonData();
        data.Add(funcName);
        data.Add(funcValue);
        return JsonMapper.ToJson(data);
    }

    public static string StrToJson(string funcName,string funcValue)
    {
        // funcValue is inserted as is, so it must already be valid JSON, and funcName is not
        // escaped.
        return "[\""+funcName+"\","+funcValue+"]";
    }
    public static JsonData JsonToJsonData(string json)
    {
       return JsonMapper.ToObject(json);
    }

    public  static string GetFuncName(string json)
    {
        // Returns the text between the first two double quotes, for example f from ["f",{...}].
        return json.Split('"')[1];
    }
    public static  string GetFuncBody(string json)
    {
        // Takes everything from the first '{' up to, but not including, the last character, so
        // ["f",{"a":1}] gives {"a":1}. With no '{', bg is -1 and Substring throws.
        int bg = json.IndexOf('{');
        int end = json.Length - 1;
        return json.Substring(bg,end-bg);
    }
}
