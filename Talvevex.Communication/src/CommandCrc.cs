namespace Talvevex.Communication
{
   /*************************************************************************\
    * CommandCrc Class
    *
    * This class is used to compute the checksum/crc of a command or command
    * response.
    *
   \*************************************************************************/
   public static class CommandCrc
   {
      ///***************************Public**********************************\ 
      // * MakeCrc
      // * 
      // * Build the CRC of the command as described in the spec yourself
      // * and set it into the last byte of the array.
      // *
      //\***************************Public**********************************/
      public static byte MakeCrc(byte[] array)
      {
         if (array == null)
            throw new System.ArgumentException(Strings.CannotComputeCrcForNullArray);
         if (array.Length != Command.PacketSize)
            throw new System.ArgumentException(Strings.InvalidArraySize);

         // The register starts at 0xff, and only bytes 0 to 5 are fed in, so the old CRC in byte 6
         // never affects the result.
         array[6] = 0xff;
         for (int x = 0; x < 6; x++)
         {
            array[6] = CRC(8, array[x], array[6]);
         }
         return array[6];
      }

      ///*******************************Private*****************************\
      // * CRC
      // * This function computes the 8 bit CRC used in the host/perf comm
      //\*******************************Private*****************************/
      private static byte CRC(int bitsToDo, byte inputByte, byte previousCRC)
      {
         for (int x = 0; x < bitsToDo; x++)
         {
            bool xorResult = ((previousCRC ^ inputByte) & 0x1) == 1;
            previousCRC >>= 1;
            inputByte >>= 1;
            if (xorResult)
            {
               previousCRC ^= 0x0c;
               previousCRC |= 0x80;
            }
            else
            {
               previousCRC &= 0x7f;
            }
         }
         return previousCRC;
      }

      ///***************************Public**********************************\ 
      // * IsCrcValid
      // * 
      // * Make a copy of the input array.  Make a new CRC for this array.
      // * If the CRC is valid then when the CRC is computed it should be the 
      // * same as the input array.  Plus create a private copy, and compare the two
      // * check to make sure the CRC matches
      // *
      //\***************************Public**********************************/
      public static bool IsCrcValid(byte[] array)
      {
         bool result = false;
         if (array != null && array.Length == Command.PacketSize)
         {
            // Works on a copy because MakeCrc overwrites byte 6, which would destroy the received
            // CRC before the comparison.
            byte[] localArray = new byte[Command.PacketSize];
            array.CopyTo(localArray, 0);
            MakeCrc(localArray);
            result = (localArray[6] == array[6]);
         }
         return result;
      }

   }//end class
}//end namespace Talvevex.Communication
