/*
 * Carries the old text, new text and edited item through one edit, and lets handlers reject it by
 * clearing IsValidInput.
 */
using System;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public class EventArgsItemEdit : EventArgs
    {
        public string OldText { get; set; }

        public string NewText { get; set; }

        public object EditedItem { get; set; }

        public bool IsValidInput { get; set; }

        public EventArgsItemEdit()
        {
            // Input counts as valid until a handler says otherwise.
            IsValidInput = true;
        }
    }
}
