namespace Textbausteine.Klassen
{
    /// <summary>
    /// The menu mode that MenuEventArgs carries.
    /// </summary>
    public enum MenueModus
    {
    }
}
