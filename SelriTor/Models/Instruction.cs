/*
 * Holds three text fields and an image string for one instruction; without an access modifier the
 * class is internal to its assembly.
 */
namespace SelriTor.Models
{
    class Instruction
    {
        public string InstructionText { get; set; }
        public string InstructionTextTwo { get; set; }
        public string InstructionTextThree { get; set; }
        public string InstructionImage { get; set; }
    }
}
