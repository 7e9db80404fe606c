/*
 * Four evaluation dialog outcomes: exit, continue, install licence, purchase.
 */
namespace EXIFDateChanger.Licence
{
    enum EvaluationDialogResult
    {
        Exit,
        Continue,
        InstallLicense,
        Purchase

    }
}
