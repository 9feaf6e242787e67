/*
 * Event argument that carries one Contact to event handlers. The contact is given either to the
 * constructor or later through the read-write property, and it stays null if neither is done.
 */
using belvitor.db.model;
namespace belvitor.gui.contacts
{
    using System;

    internal class UpdateContactPositionEventArgs : EventArgs
    {
        private Contact _contact;

        internal UpdateContactPositionEventArgs()
        {
        }

        internal UpdateContactPositionEventArgs(Contact contact)
        {
            this._contact = contact;
        }

        internal Contact contact
        {
            get
            {
                return this._contact;
            }
            set
            {
                this._contact = value;
            }
        }
    }
}
