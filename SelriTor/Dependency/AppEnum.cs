/*
 * Groups enums for handicap card registration results, card statuses and a result code. The class
 * constructor stores the newest instance in a static field.
 */
namespace SelriTor.Dependency
{
    public class AppEnum
    {
        /// <summary>
        /// Each construction overwrites this field; it is null until an instance is made.
        /// </summary>
        public static AppEnum app;
        public AppEnum()
        {
            app = this;
        }
        public enum HandicapAddCardResponse
        {
            UnknownError,
            Accepted,
            CardAlreadyExists,
            NotEnoughPictures

        }

        public enum HandicapCardStatus : int
        {
            AwaitingApproval = 1,
            Rejected = 2,
            Approved = 3,
            Deleted = 4
        }

        public enum Result
        {
            Ok = -1,
            Canceled = 0,
            FirstUser = 1
        }
    }
}
