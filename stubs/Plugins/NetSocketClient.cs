// Stand-in for the game server's socket client, not a client: no game server can be reached here,
// so a request is written to the log and nothing answers.
public enum EGuideScriptID { EGameGuideShelfFullBar }

public class ReqCompleteNewbieGuideTask
{
    public readonly EGuideScriptID task;
    public ReqCompleteNewbieGuideTask(EGuideScriptID task) { this.task = task; }
}

public class NetSocketClient
{
    public static readonly NetSocketClient Me = new NetSocketClient();

    public void Send(object request)
    {
        UnityEngine.Debug.Log("server request not sent: " + request.GetType().Name);
    }
}
