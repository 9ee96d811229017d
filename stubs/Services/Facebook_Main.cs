// Stand-in for the Facebook sign-in: nobody is signed in, so there is no user id.
public class Facebook_Main
{
    public static readonly Facebook_Main instance = new Facebook_Main();

    public string GetUserID()
    {
        return string.Empty;
    }
}
