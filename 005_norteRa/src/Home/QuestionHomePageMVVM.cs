/*
 * Holds the bindable state for a home page: a collection of questions, a list of consultants each
 * with a photo and login, and a selected consultant. Replacing QueriedQuestions raises its own
 * change notice. Setting SelectedConsultant does not, so callers must call NotifyConsultantChanged
 * afterwards for bound views to refresh.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;


namespace norteRa.Home
{
    public class QuestionHomePageMVVM:XLabs.Data.ObservableObject
    {
        public ObservableCollection<fenmeRen.Model.YQuestion> questions = new ObservableCollection<fenmeRen.Model.YQuestion>();

        public string LabelText = "test";

        public List<CarouselConsultant> CarouselConsultants { get; set;} = new List<CarouselConsultant>();
        public QuestionHomePageMVVM()
        {
           
        }

        public  ObservableCollection<fenmeRen.Model.YQuestion> QueriedQuestions
        {
            get
            {
                return questions;
            }
            set
            {
                // Only replacing the whole collection notifies here; adding or removing items is
                // signalled by the ObservableCollection itself.
                questions = value;
                NotifyPropertyChanged(() => QueriedQuestions);
            }
        }



        public CarouselConsultant SelectedConsultant { get; set; }

        public void NotifyConsultantChanged()
        {
            NotifyPropertyChanged(() => this.SelectedConsultant);
        }
    }

    public class CarouselConsultant
    {

        public string PhotoImage { get; set; }
        public string login { get; set; }

        public CarouselConsultant()
        {
        }
    }
}
