/*
 * Pairs a result code from DisplayActionDefines.DisplayActionEnum with an untyped payload object,
 * and both can be set freely after construction.
 */
namespace Save_n_carry.Models.DisplayActionModel
{
    public class DisplayActionResultClass
    {
        #region Public Properties

        public DisplayActionDefines.DisplayActionEnum en_Result
        {
            get;
            set;
        }

        public object ResultObject
        {
            get;
            set;
        }

        #endregion Public Properties
    }
}
