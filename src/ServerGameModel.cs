/*
 * Holds one game server's connection data, filled from a hashtable. Only keys present in the table
 * are copied; the others keep their defaults (null strings, zero ports, false).
 */
using System.Collections;

/// <summary>
/// Models: thông tin 1 server
/// </summary>
public class ServerGameModel
{
    /// <summary>
    /// Set in the constructor from the type key; nothing else here changes it.
    /// </summary>
    public bool isCurrent { get; set; }
    public string serverAddress { get; set; }
    public string serverZone { get; set; }
    public string type { get; set; }
    public string serverName { get; set; }
    public int port { get; set; }
    public int ws_port { get; set; }

    public int wss_port { get; set; }
    public string wss_host { get; set; }
    public string ws_host { get; set; }

    public ServerGameModel(Hashtable data)
    {
        if (data.Contains("ip_address"))
        {
            this.serverAddress = data["ip_address"].ToString();
        }

        if (data.Contains("type"))
        {
            this.type = data["type"].ToString();
            // isCurrent is true only for type "default"; with no type key it stays false.
            if (this.type.Equals("default"))
                this.isCurrent = true;
            else
                this.isCurrent = false;
        }

        if (data.Contains("name"))
        {
            this.serverName = data["name"].ToString();
        }

        if (data.Contains("port"))
        {
            // Ports are parsed from text with int.Parse, so "8080" becomes 8080 and a non-numeric
            // value throws.
            this.port = int.Parse(data["port"].ToString());
        }

        if (data.Contains("ws_port"))
        {
            this.ws_port = int.Parse(data["ws_port"].ToString());
        }

        if (data.Contains("zone"))
        {
            this.serverZone = data["zone"].ToString();
        }
        
        if (data.Contains("wss_port"))
        {
            this.wss_port = int.Parse(data["wss_port"].ToString());
        }

        if (data.Contains("wss_host"))
        {
            this.wss_host = data["wss_host"].ToString();
        }

        if (data.Contains("ws_host"))
        {
            this.ws_host = data["ws_host"].ToString();
        }
    }
}
