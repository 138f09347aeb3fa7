/*
 * Names the numeric device type codes. The values are sparse, so casting an arbitrary number to
 * this enum can give a value with no named member. Every value fits in one byte, like the code
 * Pulsar reads from the first byte of the answer.
 */
namespace MainForm
{
    /// <summary>
    /// Коды типов приборов (ответ на запрос T)
    /// </summary>
    public enum EDevCod
    {
        EDC_PUL6 = 1,
        EDC_PUL10 = 2,
        EDC_PUL16 = 3,
        EDC_RP = 4,
        EDC_PUL10M = 5,
        EDC_PUL10NM = 12,
        EDC_DOM = 13,
        EDC_PUL6W = 98,
        EDC_RPM = 99,
        EDC_SNR = 100,
        EDC_PUL16M = 101,
        EDC_DOSER = 102,
        EDC_DP = 103,
        EDC_PUL256M = 112,
        EDC_PUL24M = 120,
        EDC_PUL1RADIOM = 132,
        EDC_PULGSM = 145,
        EDC_PULAALM = 148,
        EDC_PUL4M = 153,
        EDC_PUL2M = 154,
        EDC_PUL24RM = 166,
        EDC_PUL24PKB = 171,
        EDC_PUL6M = 172,
        EDC_PUL16_2M = 179,
        EDC_PUL4GSM_AM = 180
    }
}
