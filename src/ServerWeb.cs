/*
 * Web API helper whose URLs are built from HOST on each read, so changing HOST redirects them all.
 * HttpSimpleAuthentication runs Request as a coroutine on GameManager. Request sends a form POST,
 * or without a form a GET with headers, waits for it, and turns the body into Hashtable/ArrayList
 * trees through Parse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Gọi API của web server
/// </summary>
public static class ServerWeb
{
    public const string STATUS = "status";
    public const string DATA = "data";
    public const string MSG = "msg";

    /// <summary>
    /// Địa chỉ web server (cài đặt)
    /// </summary>
    public static string HOST = "http://localhost/";

    public static string URL_UPLOAD_AVATAR { get { return HOST + "user/avatar"; } }
    public static string URL_CHANGE_PASSWORD { get { return HOST + "user/password"; } }
    public static string URL_UPDATE_INFO { get { return HOST + "user/info"; } }
    public static string URL_GET_CODE_ACTIVE_EMAIL { get { return HOST + "user/active-email"; } }
    public static string URL_GET_TEMPLE_SMS { get { return HOST + "user/sms"; } }

    /// <summary>
    /// POST form, hoặc GET với headers khi không có form; callback(isDone, www, json)
    /// </summary>
    public static void HttpSimpleAuthentication(string url, WWWForm form, Action<bool, WWW, IDictionary> callback, Hashtable headers = null)
    {
        Singleton<GameManager>.Instance.StartCoroutine(Request(url, form, callback, headers));
    }

    private static IEnumerator Request(string url, WWWForm form, Action<bool, WWW, IDictionary> callback, Hashtable headers)
    {
        WWW www;
        // Without a form the headers table is required: a null one makes the foreach throw, and
        // the callback never runs.
        if (form != null)
        {
            www = new WWW(url, form);
        }
        else
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            foreach (DictionaryEntry entry in headers)
            {
                dic[entry.Key.ToString()] = entry.Value.ToString();
            }
            www = new WWW(url, null, dic);
        }
        // Resumes only once the request has finished.
        yield return www;

        Hashtable json = null;
        if (string.IsNullOrEmpty(www.error))
        {
            try
            {
                // A top-level array or plain value gives null through the as cast. For example,
                // {"status":1} gives a Hashtable whose status is 1 as a long.
                json = Parse(JToken.Parse(www.text)) as Hashtable;
            }
            catch (JsonException)
            {
            }
        }
        // isDone is false for HTTP errors, unparseable text and non-object JSON. www is passed in
        // every case, so the caller can read error or text.
        callback(json != null, www, json);
    }

    /// <summary>
    /// JSON sang Hashtable / ArrayList
    /// </summary>
    private static object Parse(JToken token)
    {
        if (token is JObject obj)
        {
            Hashtable table = new Hashtable();
            foreach (JProperty p in obj.Properties())
            {
                table[p.Name] = Parse(p.Value);
            }
            return table;
        }
        if (token is JArray array)
        {
            ArrayList list = new ArrayList();
            foreach (JToken item in array)
            {
                list.Add(Parse(item));
            }
            return list;
        }
        // Leaves keep the JValue's raw .NET value, for example long for integers.
        return ((JValue)token).Value;
    }
}
