namespace TileGame
{
    /// <summary>
    /// The items of the start menu, in the order LoadLevels adds them.
    /// </summary>
    public enum MenuChoices
    {
        CampaignMenu,
        QuickPlayMenu,
        MazeRaceMenu,
        BattleMenu,
        TutorialMenu,
        HighScoreMenu,
        Credits,
        QuitGame,
        BuyGame
    }

    /// <summary>
    /// The items of the quick play menu: the small, medium and large maps.
    /// </summary>
    public enum QuickPlayMenu
    {
        OneColumn,
        LotsOfColumns,
        Trees,
        BuyGame
    }

    /// <summary>
    /// The items of the campaign menu.
    /// </summary>
    public enum CampaignMenu
    {
        NewCampaign,
        LoadSaveGames,
        LoadChar
    }

    /// <summary>
    /// The items of the create character menu: Elven Hunter, Battle Fairy and Dwarven Viking.
    /// </summary>
    public enum CharacterClasses
    {
        ArcherChar,
        WizardChar,
        WarriorChar
    }

    /// <summary>
    /// The items of the maze race menu.
    /// </summary>
    public enum MazeMenu
    {
        PlayWithoutSavingHighScore,
        PlayAndSaveHighScore
    }

    /// <summary>
    /// The items of the sound check menu.
    /// </summary>
    public enum SoundCheck
    {
        ClickIfYouCanHear,
        IfClickAndCantHear
    }
}
