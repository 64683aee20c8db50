/*
 * Empty page model type; everything it provides comes from CommonPageModel.
 */
namespace FFImageLoading.Forms.Sample.PageModels
{
    public class BackToProfilePageModel : CommonPageModel
    {
        public BackToProfilePageModel()
        {
        }
    }
}
