/*
 * Lists the robot operation kinds as byte codes numbered 1 to 10, with 0 meaning NULL.
 */
namespace robot
{
   /// <summary>
   /// The byte backing limits any code to the range 0 to 255.
   /// </summary>
   public enum RobotOperationType:byte
   {
       NULL = 0,
       General_To_Cell = 1,
       General_Un_Cell = 2,
       General_PeiYang = 3,
       General_Add_Ordnance = 4,
       General_Remove_Ordnance = 5,
       General_Add_Bag = 6,
       General_Remove_Bag = 7,
       General_Bag_Equipment = 8,
       General_Use_MiJi = 9,
       General_Train_T = 10,
   }
}
