namespace Textbausteine.Forms.InputDynV1
{
    /// <summary>
    /// The dialog of MakroManagerV1: the same one dialog for all InputForm variables.
    /// </summary>
    public class InputboxDyn : InputDynV2.InputboxDyn
    {
    }
}
