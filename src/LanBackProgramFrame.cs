/*
 * Switches of the background program that the LanDBcls classes read.
 */
namespace MQCenter
{
    public class LanBackProgramFrame
    {
        /// <summary>
        /// 1 keeps Session and Job UpdateToDB from writing to the database; the caller sets it.
        /// </summary>
        public static int LanNODB = 0;
    }
}
