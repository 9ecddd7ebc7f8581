// Client script of the fund allocation page (~/PaymentGateway/Function.js): the functions and constants
// that its markup and code-behind call. The page's controls post back themselves; these pass the user's
// clicks on to them.

// Height (px) of the frame the page opens in.
var C_V_ALLIED_REPORT_FRAME_HEIGHT = 600;

// The server writes its IsAdminUser setting (True/False).
function IsAdminUser(strAdminUser) {
    return String(strAdminUser).toLowerCase() == "true";
}

// Allocate (1) / Withdraw (2): the visible radio selects the item of the hidden list radAllocateWithdraw
// that the server reads, before the radio's own post-back.
function setRDOStatus(nOption) {
    var objItem = document.getElementById("radAllocateWithdraw_" + (nOption - 1));
    if (objItem != null) {
        objItem.checked = true;
    }
}

// On load and after each partial update, the visible pair shows the server's choice.
function pageLoad() {
    var objWithdraw = document.getElementById("radAllocateWithdraw_1");
    var objRadio = document.getElementById(objWithdraw != null && objWithdraw.checked ? "RadioButton2" : "RadioButton1");
    if (objRadio != null) {
        objRadio.checked = true;
    }
}

// Product Wise (1) / Periodicity-Exchange Wise (2): posts that item of the hidden menu mnuProdPeriod,
// unless the server disabled it. The menu holds no Product Wise item when that tab is turned off.
function setLnkStatus(nTab) {
    var nItem = nTab - 1;
    if ($("#hidProduct").val() == "OFF") {
        nItem--;
    }
    var objLink = document.getElementById("mnuProdPeriod_" + nItem + "l");
    if (objLink != null && objLink.getAttribute("href") != null) {
        __doPostBack("mnuProdPeriod", String(nItem));
    }
}

// Move From / Move To changed: the list's own post-back brings the balances.
function ChangeMoveFromProduct(objList) {
    return true;
}

function ChangeMoveToProduct(objList) {
    return true;
}

// Lets only an amount be typed: digits and one decimal point.
function validatePrice(objText, objEvent) {
    var nKey = objEvent.which || objEvent.keyCode;
    if (nKey < 32) {
        return true;
    }
    var strKey = String.fromCharCode(nKey);
    if (strKey >= "0" && strKey <= "9") {
        return true;
    }
    return strKey == "." && objText.value.indexOf(".") < 0;
}

// The visible Submit buttons pass the click on to their hidden server buttons.
function Submit() {
    document.getElementById("btnSubmitTemp").click();
    return false;
}

function WithdrawSubmit() {
    document.getElementById("btnWDSubmitTemp").click();
    return false;
}

function SubmitPeriodicity() {
    return true;
}

// The "Refresh" link of a message: allocation (0) or withdrawal (1).
function OnRefresh(nTab) {
    document.getElementById(nTab == 1 ? "btnWDRefresh" : "btnRefresh").click();
}

// Cancel of the second-level authentication popup: closes it.
function Cancel() {
    $("#divpopupSecondLevelAuth").hide();
    return false;
}
