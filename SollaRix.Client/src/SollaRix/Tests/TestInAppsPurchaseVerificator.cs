using System;
using SollaRix.Purchases;

namespace SollaRix.Tests {

    /// <summary>
    /// Компонент для тестирования функционала верификации. Заменяет собой стоковый InAppPurchaseVerificator.
    /// </summary>
    public sealed class TestInAppsPurchaseVerificator : IInAppPurchaseVerificator
    {
        /// <summary>
        /// для теста ложного результата
        /// </summary>
        private readonly string InvalidProductId = string.Empty;

        /// <summary>
        /// флаг, что верификация прошла успешно
        /// </summary>
        private bool verificationSuccess;

        /// <summary>
        /// для реализации случайных ответов на верификацию
        /// </summary>
        private readonly Random rnd = new Random();

        /// <summary>
        /// событие вызывается при успешной верификации
        /// </summary>
        public event Action<string> VerificationSucceed;

        /// <summary>
        /// событие вызывается если результат верификации отрицательный
        /// </summary>
        public event Action<string> VerificationFailed;

        /// <summary>
        /// Метод верифицирует результат покупки.
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="receipt"></param>
        /// <param name="signature"></param>
        /// <param name="data"></param>
        public void Verify(string productId, string receipt, string signature, string data)
        {
            // переключаем флаг
            verificationSuccess = !verificationSuccess;

            // к примеру каждый второй результат - с невалидным productId
            productId = rnd.Next(0, 2) > 0 ? productId : InvalidProductId;

            // просто для примера генерируем случайный ответ
            switch (rnd.Next(0, 3))
            {
                // rnd.Next(0, 3) gives 0, 1 or 2. Value 2 matches no case, so about one call in
                // three raises neither event, and callers must not rely on getting an answer.
                case 0: // case если верификация успешная
                    // Invoke on an event with no handlers throws NullReferenceException, so a
                    // handler must be subscribed first. The id passed may be InvalidProductId,
                    // about half the time, even on success.
                    VerificationSucceed.Invoke(productId);
                    break;
                case 1: // если неудачная
                    // The same rule applies here: subscribe before Verify is called.
                    VerificationFailed.Invoke(productId);
                    break;
            }
            
        }

    }
}
