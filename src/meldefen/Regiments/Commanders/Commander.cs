namespace meldefen.Regiments.Commanders
{
    /// <summary> The commander a player's platoons answer to. </summary>
    public class Commander
    {
    }
}
