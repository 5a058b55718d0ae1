/*
 * Declares a validation-request delegate and an event of that delegate type.
 */
namespace CalvoNor.Net
{
  internal delegate void RequestValidationEventHandler(object sender, RequestValidationEventArgs args);

  interface IInputContainer
  {
    event RequestValidationEventHandler RequestValidation;
  }
}
