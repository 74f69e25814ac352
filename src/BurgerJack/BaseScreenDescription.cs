/*
 * Empty base type for script entries; XmlInclude lets XmlSerializer read its three subclasses.
 */
using System.Xml.Serialization;

namespace BurgerJack
{
    [XmlInclude(typeof(CutsceneScreenDescription))]
    [XmlInclude(typeof(StandardGameplayScreenDescription))]
    [XmlInclude(typeof(BonusGameplayScreenDescription))]
    public abstract class BaseScreenDescription
    {
    }
}
