using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

#if NETFX_CORE
using Windows.Storage;
#else
using Microsoft.Xna.Framework;
#endif

namespace BurgerJack
{
    public class GameScript : List<BaseScreenDescription>
    {
        public static GameScript LoadFromFile()
        {
            GameScript script = null;
#if NETFX_CORE
#else
            string fileName = @"Content/script.xml";
            using (Stream stream = TitleContainer.OpenStream(fileName))
            {
                XmlSerializer reader = new XmlSerializer(typeof(GameScript));
                script = (GameScript)reader.Deserialize(stream);
            }
#endif
            return script;
        }
    }
}
