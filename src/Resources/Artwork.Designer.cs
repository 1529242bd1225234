using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace VerminTribe.Resources
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    internal class Artwork
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Artwork()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("VerminTribe.Resources.Artwork", typeof(Artwork).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static byte[] tribeicon_squirrel
        {
            get
            {
                return (byte[])ResourceManager.GetObject("tribeicon_squirrel", resourceCulture);
            }
        }

        internal static byte[] tribeicon_squirrel_reward
        {
            get
            {
                return (byte[])ResourceManager.GetObject("tribeicon_squirrel_reward", resourceCulture);
            }
        }
    }
}
