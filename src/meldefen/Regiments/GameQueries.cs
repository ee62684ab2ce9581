namespace meldefen.Regiments
{
    public static class GameQueries
    {
        static Player _player;

        /// <summary> The local player; created with the scene's first query. </summary>
        public static Player activePlayer => SystemLocator.Get(ref _player);
    }
}
