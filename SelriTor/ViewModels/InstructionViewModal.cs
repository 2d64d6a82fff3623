/*
 * Steps through a fixed set of instruction pages chosen by Option. SetUI fills Instruction with
 * one of three resource-based sets (4, 6 or 7 entries) and can scroll a carousel to a starting
 * page after a short delay. GoToPage, NextCommand and PreviousCommand keep the index and the
 * ImageUrl and InstructionText properties in step with the current entry. Option must be set and
 * SetUI called before any of these, because they index into Instruction. BackCommand pops the
 * current page.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using SelriTor.Models;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using Xamarin.Forms;

namespace SelriTor.ViewModels
{
    class InstructionViewModal : BaseViewModel
    {
        #region Private Variables
        string imageUrl, instructionText;
        /// <summary>
        /// Null until SetUI runs with Option 1, 2 or 3.
        /// </summary>
        ObservableCollection<Instruction> instruction;
        /// <summary>
        /// The commands and GoToPage write this field directly, so they raise no Index change; only
        /// the Index setter does.
        /// </summary>
        int index;
        Command nextCommand, previousCommand, backCommand;
        #endregion

        /// <summary>
        /// Values 1, 2 and 3 pick the first, second and third set; any other value leaves
        /// Instruction as it was.
        /// </summary>
        public int Option { get; set; }
        #region Public Properties
        public InstructionViewModal() { }
        public string ImageUrl { get { return imageUrl; } set { imageUrl = value; OnPropertyChanged("ImageUrl"); } }
        public string InstructionText { get { return instructionText; } set { instructionText = value; OnPropertyChanged("InstructionText"); } }
        public ObservableCollection<Instruction> Instruction { get { return instruction; } set { instruction = value; OnPropertyChanged("Instruction"); } }

       
        private void FillInstruction()
        {
            ObservableCollection<Instruction> instructions = new ObservableCollection<Instruction>() {
                new Instruction(){ InstructionText =  SelriTorResource.Instruction1, InstructionImage = SelriTorResource.InstructionImg1},
                new Instruction(){ InstructionText =  SelriTorResource.Instruction2, InstructionImage = SelriTorResource.InstructionImg2},
                new Instruction(){ InstructionText =  SelriTorResource.Instruction3, InstructionImage = SelriTorResource.InstructionImg3 },
                new Instruction(){ InstructionText =  SelriTorResource.Instruction4, InstructionImage = SelriTorResource.InstructionImg4 },
            };
            Instruction = instructions;
        }

        /// <summary>
        /// Entries without an image or a second text keep those properties at their defaults.
        /// </summary>
        private void FillInstructionTwo()
        {
            ObservableCollection<Instruction> instructions = new ObservableCollection<Instruction>() {
                new Instruction(){  InstructionText =  SelriTorResource.CPIPage10,InstructionTextTwo = SelriTorResource.CPIPage11, InstructionImage = SelriTorResource.CPIImg4},
                new Instruction(){ InstructionText =  SelriTorResource.CPIPage20, InstructionImage = SelriTorResource.CPIImg1},
                new Instruction(){ InstructionText =  SelriTorResource.CPIPage30 , InstructionImage = SelriTorResource.CPIImg3 },
                new Instruction(){ InstructionText =  SelriTorResource.CPIPage40 , InstructionTextTwo = SelriTorResource.CPIPage41},
                new Instruction(){ InstructionText =  SelriTorResource.CPIPage50, InstructionTextTwo = SelriTorResource.CPIPage60, InstructionImage = SelriTorResource.CPIImg6 },
                new Instruction(){ InstructionText =  SelriTorResource.CPIPage70, InstructionImage = SelriTorResource.CPIImg5 }
            };
            Instruction = instructions;
        }

        /// <summary>
        /// AIImg1 is shown on both the fifth and the seventh page.
        /// </summary>
        private void FillInstructionThree()
        {
            ObservableCollection<Instruction> instructions = new ObservableCollection<Instruction>() {
                new Instruction(){  InstructionText =  SelriTorResource.AIPage10,InstructionImage = SelriTorResource.CPIImg8},
                new Instruction(){ InstructionText =  SelriTorResource.AIPage20, InstructionTextTwo = SelriTorResource.AIPage21, InstructionTextThree = SelriTorResource.AIPage22, InstructionImage = SelriTorResource.CPIImg2 },
                new Instruction(){ InstructionText =  SelriTorResource.AIPage30, InstructionTextTwo = SelriTorResource.AIPage31 , InstructionImage = SelriTorResource.CPIImg7 },
                new Instruction(){ InstructionText =  SelriTorResource.AIPage40 , InstructionImage = SelriTorResource.CPIImg4 },
                new Instruction(){ InstructionText =  SelriTorResource.AIPage50 , InstructionTextTwo = SelriTorResource.AIPage51, InstructionImage = SelriTorResource.AIImg1},
                new Instruction(){ InstructionText =  SelriTorResource.AIPage60 , InstructionTextTwo = SelriTorResource.AIPage61, InstructionTextThree = SelriTorResource.AIPage62, InstructionImage = SelriTorResource.AIImg2 },
                new Instruction(){ InstructionText =  SelriTorResource.AIPage70 , InstructionTextTwo = SelriTorResource.AIPage71, InstructionImage = SelriTorResource.AIImg1 }
            };
            Instruction = instructions;
        }

        /// <summary>
        /// Replaces Instruction on every call. For page &gt; 0 it waits 500 ms on the main thread,
        /// then scrolls, e.g. page 3 shows the fourth entry; page 0 or less does not scroll.
        /// </summary>
        public void SetUI(CarouselView carousel, int page =0)
        {

            if (Option == 1)
            {
                FillInstruction();
            }
            else if (Option == 2)
            {
                FillInstructionTwo();
            }
            else if (Option == 3)
            {
                FillInstructionThree();
            }

            if (page > 0)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await System.Threading.Tasks.Task.Delay(500);
                    carousel.ScrollTo(page);
                });
            }
        }
        #endregion

        /// <summary>
        /// No range check: a page outside 0 to Count − 1 throws from the collection indexer.
        /// </summary>
        public void GoToPage(int page)
        {
            index = page;
            ImageUrl = Instruction[index].InstructionImage;
            InstructionText = Instruction[index].InstructionText;
          
        }

        #region Getter
        public int Index { get { return index; } set { index = value; OnPropertyChanged("Index"); } }
        #endregion

        #region Command Getter
        public Command NextCommand
        {
            get
            {
                return nextCommand ?? (nextCommand = new Command(() =>
                {
                    // Stops at the last entry; with 4 entries the index tops out at 3 and further
                    // taps do nothing.
                    if (index < Instruction.Count -1)
                    {
                        index = index + 1;
                        ImageUrl = Instruction[index].InstructionImage;
                        InstructionText = Instruction[index].InstructionText;
                    }
                }));
            }
        }
        public Command PreviousCommand
        {
            get
            {
                return previousCommand ?? (previousCommand = new Command(() =>
                {
                    // Stops at the first entry, so the index never goes below 0.
                    if (index > 0)
                    {
                        index = index - 1;
                        ImageUrl = Instruction[index].InstructionImage;
                        InstructionText = Instruction[index].InstructionText;
                    }
                }));
            }
        }

        public Command BackCommand
        {
            get
            {
                return backCommand ?? (backCommand = new Command(async () =>
                {

                    // Set around the pop so bound UI can show progress while navigating back.
                    IsBusy = true;
                    await App.MasterDetailPage.Detail.Navigation.PopAsync();
                    IsBusy = false;
                }));
            }
        }
        #endregion
    }
}
