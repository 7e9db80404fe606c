/*
 * Exposes five strings of the embedded resource EXIFDateChanger.Resources.Localization. Each
 * property looks its string up again on every read.
 */
using System.Resources;

namespace EXIFDateChanger.Resources
{
    /// <summary>
    /// The strings of Localization.resx, looked up for the current UI culture.
    /// </summary>
    internal static class Localization
    {
        /// <summary>
        /// The single shared ResourceManager picks the current UI culture's resources. GetString
        /// gives null for a key the resources lack.
        /// </summary>
        private static readonly ResourceManager resourceManager =
            new ResourceManager("EXIFDateChanger.Resources.Localization", typeof(Localization).Assembly);

        internal static string FileCreatedDate => resourceManager.GetString("FileCreatedDate");

        internal static string FileModifiedDate => resourceManager.GetString("FileModifiedDate");

        internal static string TextInFileName => resourceManager.GetString("TextInFileName");

        internal static string ErrorWatermarkingImage => resourceManager.GetString("ErrorWatermarkingImage");

        internal static string ErrorWatermarkImageType => resourceManager.GetString("ErrorWatermarkImageType");
    }
}
