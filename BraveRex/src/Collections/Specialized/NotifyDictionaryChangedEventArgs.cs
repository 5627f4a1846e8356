/*
 * Carries the details of a change to a dictionary as event data: the action taken, plus
 * dictionaries of the entries added and removed. Each constructor checks that the action fits the
 * arguments it was given. It then passes them through private Initialize helpers that set the
 * action and put added entries in NewItems and removed entries in OldItems. A field that no path
 * assigns stays null, so Reset leaves both null, Add fills only NewItems, Remove only OldItems and
 * Replace both.
 */
using System;
using System.Collections;

namespace BraveRex.Collections.Specialized
{
    public class NotifyDictionaryChangedEventArgs
        : EventArgs
    {
        public NotifyDictionaryChangedEventArgs(NotifyDictionaryChangedAction action)
        {
            // Only Reset may be reported without a dictionary of changed entries; any other action
            // throws ArgumentException.
            if (action != NotifyDictionaryChangedAction.Reset)
                throw new ArgumentException(Res.General_ReasonMissingValue("changedItems"), "action");
            // Passing null through InitializeAdd records the action while NewItems and OldItems
            // both stay null.
            InitializeAdd(action, null);
        }

        public NotifyDictionaryChangedEventArgs(NotifyDictionaryChangedAction action, IDictionary changedItems)
        {
            // Replace, or any action other than Add, Remove or Reset, is rejected here because it
            // needs the three-argument constructor.
            if (action != NotifyDictionaryChangedAction.Add && action != NotifyDictionaryChangedAction.Remove && action != NotifyDictionaryChangedAction.Reset)
                throw new ArgumentException(Res.General_ActionParamMismatch(action.ToString(), NotifyDictionaryChangedAction.Reset.ToString()), "action");
            if (action == NotifyDictionaryChangedAction.Reset)
            {
                // Reset carries no entries, so a non-null dictionary is refused rather than
                // ignored.
                if (changedItems != null)
                    throw new ArgumentException(Res.General_ReasonExtraneousValue("changedItems"), "action");
                InitializeAdd(action, null);
            }
            else
            {
                if (changedItems == null)
                    throw new ArgumentNullException("changedItems");
                // For Add, changedItems becomes NewItems; for Remove, it becomes OldItems.
                InitializeAddOrRemove(action, changedItems);
            }
        }

        public NotifyDictionaryChangedEventArgs(NotifyDictionaryChangedAction action, IDictionary newItems, IDictionary oldItems)
        {
            if (action != NotifyDictionaryChangedAction.Replace)
                throw new ArgumentException(Res.General_ActionParamMismatch(action.ToString(), NotifyDictionaryChangedAction.Replace.ToString()), "action");
            // Replace needs both dictionaries; a null for either throws ArgumentNullException.
            if (newItems == null)
                throw new ArgumentNullException("newItems");
            if (oldItems == null)
                throw new ArgumentNullException("oldItems");
            InitializeReplace(action, newItems, oldItems);
        }

        public NotifyDictionaryChangedAction Action
        {
            get { return action; }
        }

        public IDictionary NewItems
        {
            get { return newItems; }
        }

        public IDictionary OldItems
        {
            get { return oldItems; }
        }

        void InitializeAddOrRemove(NotifyDictionaryChangedAction changeAction, IDictionary changedItems)
        {
            // Any action other than Add or Remove would match neither branch and leave the fields
            // unset; the constructors rule that out beforehand.
            if (changeAction == NotifyDictionaryChangedAction.Add)
                InitializeAdd(changeAction, changedItems);
            else if (changeAction == NotifyDictionaryChangedAction.Remove)
                InitializeRemove(changeAction, changedItems);
        }

        void InitializeAdd(NotifyDictionaryChangedAction changeAction, IDictionary addedItems)
        {
            action = changeAction;
            newItems = addedItems;
        }

        void InitializeRemove(NotifyDictionaryChangedAction changeAction, IDictionary removedItems)
        {
            action = changeAction;
            oldItems = removedItems;
        }

        void InitializeReplace(NotifyDictionaryChangedAction changeAction, IDictionary addedItems, IDictionary removedItems)
        {
            // Both helpers write the same action, so the result is Replace with NewItems and
            // OldItems both filled.
            InitializeAdd(changeAction, addedItems);
            InitializeRemove(changeAction, removedItems);
        }

        /// <summary>
        /// Assigned only by the Initialize helpers during construction; no setters exist, so the
        /// values do not change after creation.
        /// </summary>
        private NotifyDictionaryChangedAction action;
        private IDictionary newItems;
        private IDictionary oldItems;
    }
}
