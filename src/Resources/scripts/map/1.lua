-- マップ1のスクリプト: マップトリガーに入ると、そのトリガーIDで TriggerIn が走る.
-- 場のコマンド (FieldScriptCommands): Choice / GetChoice で選ばせる.
function TriggerIn(triggerId, param)
	if triggerId == 2 then
		-- 選択肢: 聞いて, 選ばれた答えを書く (選択肢の画面が閉じて場に戻るまで待つ).
		Choice("はい", "いいえ")
		while GetChoice() < 0 do WaitMs(100) end
		print("script: map 1 trigger 2 choice " .. GetChoice())
		return
	end
	print("script: map 1 trigger " .. triggerId)
	Wait(1)
	print("script: map 1 trigger " .. triggerId .. " done")
end
