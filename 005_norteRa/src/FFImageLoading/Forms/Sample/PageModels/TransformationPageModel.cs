using System;
using System.Collections.Generic;
using DLToolkit.PageFactory;
using FFImageLoading.Work;

namespace FFImageLoading.Forms.Sample.PageModels
{
    /// <summary>
    /// Shows one transformation example: the transformation of the type the menu passes.
    /// </summary>
    public class TransformationPageModel : BasePageModel
    {
        public List<ITransformation> Transformations
        {
            get { return GetField<List<ITransformation>>(); }
            set { SetField(value); }
        }

        public void ReloadTransformation(Type transformationType)
        {
            Transformations = new List<ITransformation> { (ITransformation)Activator.CreateInstance(transformationType) };
        }
    }
}
