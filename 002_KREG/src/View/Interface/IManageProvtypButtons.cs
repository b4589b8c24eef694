/*
 * Contract for driving a set of Provtyp buttons: seeding them from a DtoIndivid, writing a string
 * value onto a WPF Button, enabling, disabling or clearing them in groups, and setting the Kon,
 * Kommentar, id and Lopnummer buttons.
 */
using KREG.Common.Enums;
using KREG.Models;
using KREG.Models.DTO;
using System;
using System.Windows;
using System.Windows.Controls;

namespace KREG.View.Interface
{
    public interface IManageProvtypButtons
    {
        void SetButtonInitialValues(DtoIndivid dtoCurrentIndivid);

        void SetParamterValueOnButton(Button button, String parameterValue);

        void DisableButtonsWithUppfylldMalbildExceptLenght(KregIndivid individ);

        void DisableAllProvtyperButtons();

        void ClearAllParameterData();

        void DisableAllExeptLengthProvtyperButtons();

        void EnableButtonKon();

        void SetKonButtonValue(String buttonValue);

        void EnableButtonKommentar();

        void ChangeKon(String parameterValue);

        void SetIdButtonValue(int buttonValue);

        void SetLopnummerButtonValue(KregIndivid kregIndivid);

        void SetDefaultValueForProvtypAlderButtons();
    }
}
