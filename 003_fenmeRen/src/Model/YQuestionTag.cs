/*
 * Links a question to a tag by their Ids and carries a Name; either Id may be null.
 */
namespace fenmeRen.Model
{
    public class YQuestionTag
    {
		public YQuestionTag()
		{
		}

		public int Id
		{
			get;
			set;
		}

		public int? TagId
		{
			get;
			set;
		}

		public int? QuestionId
		{
			get;
			set;
		}

        public string Name
        {
            get;
            set;
        }
    }
}
