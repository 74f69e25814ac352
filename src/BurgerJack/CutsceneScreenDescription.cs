/*
 * Script entry naming the cutscene to play, filled by XmlSerializer from its public field.
 */
namespace BurgerJack
{
    public class CutsceneScreenDescription : BaseScreenDescription
    {
        public CutsceneName CutsceneName;
    }
}
